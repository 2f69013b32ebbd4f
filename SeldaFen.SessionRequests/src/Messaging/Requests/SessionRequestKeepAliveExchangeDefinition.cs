/*
 * Describes the keep-alive exchange, a durable topic exchange named
 * session-requests.session-request-keep-alives. The constructor is private, so Instance is the
 * only object. Its three properties return the same constant values to every caller.
 */
namespace SeldaFen.SessionRequests.Messaging.Requests
{
    using MideZa.Core.MessageBroker;

    public sealed class SessionRequestKeepAliveExchangeDefinition : IExchangeDefinition
    {
        public static readonly IExchangeDefinition Instance = new SessionRequestKeepAliveExchangeDefinition();

        private SessionRequestKeepAliveExchangeDefinition()
        {
        }

        public string ExchangeName
        {
            get
            {
                return "session-requests.session-request-keep-alives";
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
