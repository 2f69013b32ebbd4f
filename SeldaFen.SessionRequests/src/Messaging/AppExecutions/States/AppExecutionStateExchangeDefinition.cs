/*
 * Describes the app-execution states exchange, a durable topic exchange named
 * session-requests.app-execution-states. Because the constructor is private, the static Instance
 * is the only object. Each property returns a fixed value, so every reader gets the same
 * definition.
 */
namespace SeldaFen.SessionRequests.Messaging.AppExecutions.States
{
    using MideZa.Core.MessageBroker;

    public class AppExecutionStateExchangeDefinition : IExchangeDefinition
    {
        public static readonly IExchangeDefinition Instance = new AppExecutionStateExchangeDefinition();

        private AppExecutionStateExchangeDefinition()
        {
        }

        public string ExchangeName
        {
            get
            {
                return "session-requests.app-execution-states";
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
