/*
 * Singleton for a second durable topic exchange, "load-tests.test-run-state", separate from the
 * test-run exchange; the private constructor leaves Instance as the only object.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.LoadTests.Contract.Messaging
{
    public class TestRunStateExchangeDefinition : IExchangeDefinition
    {
        public static readonly IExchangeDefinition Instance = new TestRunStateExchangeDefinition();

        private TestRunStateExchangeDefinition()
        {
        }

        public string ExchangeName => "load-tests.test-run-state";
        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;
        public bool IsDurable => true;
    }
}
