/*
 * Declares the durable topic exchange for app test runs together with the matching message type,
 * which carries a test run id, when its state last changed and the environment's name; the
 * exchange is reached only through its static Instance.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.TestRuns
{
    public class AppTestRunExchangeDefinition : IExchangeDefinition
    {

        private AppTestRunExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new AppTestRunExchangeDefinition();

        public string ExchangeName => "environments.app-test-runs";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }

    public class AppTestRunMessage : MessageBase
    {
        public System.Guid TestRunId { get; set; }
        public System.DateTime StateLastModified { get; set; }
        public string EnvironmentName { get; set; }
    }
}
