/*
 * Describes the app-executions message exchange, a durable topic exchange named
 * session-requests.app-executions. The private constructor leaves Instance as the only object.
 * Every property returns a constant, so all code reading it gets identical values.
 */
namespace SeldaFen.SessionRequests.Messaging.AppExecutions
{
    using MideZa.Core.MessageBroker;

    public sealed class AppExecutionExchangeDefinition : IExchangeDefinition
    {
        public static readonly IExchangeDefinition Instance = new AppExecutionExchangeDefinition();

        private AppExecutionExchangeDefinition()
        {
        }

        public string ExchangeName
        {
            get
            {
                return "session-requests.app-executions";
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
