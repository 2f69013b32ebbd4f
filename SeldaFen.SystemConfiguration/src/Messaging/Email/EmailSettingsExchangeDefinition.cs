using MideZa.Core.MessageBroker;

namespace SeldaFen.SystemConfiguration.Messaging.Email
{
    /// <summary>
    /// Message transmitted over a message bus containing information about the Email settings
    /// </summary>
    public class EmailSettingsExchangeDefinition : IExchangeDefinition
    {
        /// <summary>
        /// Private so Instance is the only object of this type. All users of the email settings
        /// exchange share one definition. The exchange is publish-subscribe and durable, so it
        /// survives a broker restart.
        /// </summary>
        private EmailSettingsExchangeDefinition()
        {
        }

        /// <summary>
        /// Unique string used to distinguish different <see cref="EmailSettingsExchangeDefinition"/> from each other within a <see cref="IMessageBroker"/>
        /// </summary>
        public string ExchangeName { get; } = "system-configuration.email-settings";

        /// <summary>
        /// The <see cref="ExchangeTypes"/> which determines which routing strategy should be used
        /// </summary>
        public ExchangeTypes ExchangeType => ExchangeTypes.PubSub;

        /// <summary>
        /// Causes state of exchange to be persisted and the exchange will still exist when the message broker restarts
        /// </summary>
        public bool IsDurable => true;

        /// <summary>
        /// Singleton instance of the <see cref="EmailSettingsExchangeDefinition"/>
        /// </summary>
        public static readonly IExchangeDefinition Instance = new EmailSettingsExchangeDefinition();
    }
}
