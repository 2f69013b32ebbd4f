/*
 * Defines the durable topic exchange on which failure-notification messages travel; with a private
 * constructor, callers reach it only through the static Instance field.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Environments.FailureNotifications
{
    public class FailureNotificationExchangeDefinition : IExchangeDefinition
    {

        private FailureNotificationExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new FailureNotificationExchangeDefinition();

        public string ExchangeName => "environments.failure-notifications";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }
}
