/*
 * Defines the durable topic exchange for threshold-notification messages; the constructor is
 * private, so the static readonly Instance is the one shared object, typed as IExchangeDefinition.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Environments.Thresholds.Notifications
{
    public class ThresholdNotificationExchangeDefinition : IExchangeDefinition
    {

        private ThresholdNotificationExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new ThresholdNotificationExchangeDefinition();

        public string ExchangeName => "environments.threshold-notifications";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }
}
