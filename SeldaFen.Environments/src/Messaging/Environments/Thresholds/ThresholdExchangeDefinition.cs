/*
 * Names the durable topic exchange for threshold messages; callers use the static Instance, since
 * the private constructor prevents creating any other object.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Environments.Thresholds
{
    public class ThresholdExchangeDefinition : IExchangeDefinition
    {

        private ThresholdExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new ThresholdExchangeDefinition();

        public string ExchangeName => "environments.thresholds";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }
}
