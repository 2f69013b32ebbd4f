/*
 * Singleton describing a durable topic exchange named "load-tests.test-run"; the private
 * constructor leaves Instance as the only object.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.LoadTests.Contract.Messaging
{
    public class TestRunExchangeDefinition : IExchangeDefinition
    {
        public static readonly IExchangeDefinition Instance = new TestRunExchangeDefinition();

        private TestRunExchangeDefinition()
        {
        }

        public string ExchangeName => "load-tests.test-run";
        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;
        public bool IsDurable => true;
    }
}
