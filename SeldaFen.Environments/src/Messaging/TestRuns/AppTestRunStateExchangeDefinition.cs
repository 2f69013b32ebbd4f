/*
 * Declares the durable topic exchange for app test run states together with a message reporting a
 * run's current TestState, a TestRunEvents value, when the state last changed and the
 * environment's name. As with the other exchange definitions, the private constructor leaves the
 * static Instance as its only object.
 */
using MideZa.Core.MessageBroker;
using SeldaFen.Environments.TestRuns;

namespace SeldaFen.Environments.Messaging.TestRuns
{
    public class AppTestRunStateExchangeDefinition : IExchangeDefinition
    {

        private AppTestRunStateExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new AppTestRunStateExchangeDefinition();

        public string ExchangeName => "environments.app-test-run-states";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }

    public class AppTestRunStateMessage : MessageBase
    {
        public System.Guid TestRunId { get; set; }
        public TestState State { get; set; }
        public TestRunEvents Event { get; set; }
        public System.DateTime StateLastModified { get; set; }
        public string EnvironmentName { get; set; }
    }
}
