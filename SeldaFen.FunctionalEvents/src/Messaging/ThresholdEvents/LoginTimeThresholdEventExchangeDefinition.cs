/*
 * Declares the durable fanout exchange for login time threshold event messages. With a private
 * constructor, the static Instance is the only object ever created for this definition.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.FunctionalEvents.Messaging.ThresholdEvents
{
    public class LoginTimeThresholdEventExchangeDefinition : IExchangeDefinition
    {
        public static readonly IExchangeDefinition Instance = new LoginTimeThresholdEventExchangeDefinition();

        public string ExchangeName => "functional-events.login-time-threshold-events";
        public ExchangeTypes ExchangeType => ExchangeTypes.Fanout;
        public bool IsDurable => true;

        private LoginTimeThresholdEventExchangeDefinition()
        {
        }
    }
}
