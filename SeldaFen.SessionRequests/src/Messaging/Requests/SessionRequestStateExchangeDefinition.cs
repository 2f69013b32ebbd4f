/*
 * Describes the session-request states exchange, a durable topic exchange named
 * session-requests.session-request-states. Instance is the only object because the constructor is
 * private. Every property returns a constant, so all code reading it gets the same values.
 */
namespace SeldaFen.SessionRequests.Messaging.Requests
{
    using MideZa.Core.MessageBroker;

    public sealed class SessionRequestStateExchangeDefinition : IExchangeDefinition
    {
        public static readonly IExchangeDefinition Instance = new SessionRequestStateExchangeDefinition();

        private SessionRequestStateExchangeDefinition()
        {
        }

        public string ExchangeName
        {
            get
            {
                return "session-requests.session-request-states";
            }
        }

        public ExchangeTypes ExchangeType
        {
            get
            {
                return ExchangeTypes.Topic;
            }
        }

        public bool IsDurable
        {
            get
            {
                return true;
            }
        }
    }
}
