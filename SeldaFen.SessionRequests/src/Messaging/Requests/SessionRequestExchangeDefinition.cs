/*
 * Describes the session-requests exchange, a durable topic exchange named
 * session-requests.session-requests. The private constructor makes the static Instance the sole
 * object. All three properties return constants, so every reader sees the same definition.
 */
namespace SeldaFen.SessionRequests.Messaging.Requests
{
    using MideZa.Core.MessageBroker;

    public sealed class SessionRequestExchangeDefinition : IExchangeDefinition
    {
        public static readonly IExchangeDefinition Instance = new SessionRequestExchangeDefinition();

        private SessionRequestExchangeDefinition()
        {
        }

        public string ExchangeName
        {
            get
            {
                return "session-requests.session-requests";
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
