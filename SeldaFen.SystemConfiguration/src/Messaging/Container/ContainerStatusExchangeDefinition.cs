using MideZa.Core.MessageBroker;

namespace SeldaFen.SystemConfiguration.Messaging.Container
{
    public class ContainerStatusExchangeDefinition : IExchangeDefinition
    {
        /// <summary>
        /// Private so the static Instance is the only object of this type, and every user shares
        /// the same definition. The exchange is publish-subscribe and durable, so it outlives a
        /// broker restart.
        /// </summary>
        private ContainerStatusExchangeDefinition()
        {
        }

        /// <summary>
        /// Unique string used to distinguish different <see cref="ContainerStatusExchangeDefinition"/> from each other within a <see cref="IMessageBroker"/>
        /// </summary>
        public string ExchangeName { get; } = "system-configuration.container-status";

        /// <summary>
        /// The <see cref="ExchangeTypes"/> which determines which routing strategy should be used
        /// </summary>
        public ExchangeTypes ExchangeType => ExchangeTypes.PubSub;

        /// <summary>
        /// Causes state of exchange to be persisted and the exchange will still exist when the message broker restarts
        /// </summary>
        public bool IsDurable => true;

        /// <summary>
        /// Singleton instance of the <see cref="ContainerStatusExchangeDefinition"/>
        /// </summary>
        public static readonly IExchangeDefinition Instance = new ContainerStatusExchangeDefinition();
    }
}
