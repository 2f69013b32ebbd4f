/*
 * Describes the durable fanout exchange for login failure messages. The private constructor means
 * callers share the static Instance instead of creating their own.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.FunctionalEvents.Messaging.Failures
{
    public class LoginFailureExchangeDefinition : IExchangeDefinition
    {
        public static readonly IExchangeDefinition Instance = new LoginFailureExchangeDefinition();

        public string ExchangeName => "functional-events.login-failures";
        public ExchangeTypes ExchangeType => ExchangeTypes.Fanout;
        public bool IsDurable => true;

        private LoginFailureExchangeDefinition()
        {
        }
    }
}
