/*
 * Names the durable fanout exchange for application execution failure messages. The private
 * constructor leaves the static Instance as the only object of this type.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.FunctionalEvents.Messaging.Failures
{
    public class AppExecutionFailureExchangeDefinition : IExchangeDefinition
    {
        public static readonly IExchangeDefinition Instance = new AppExecutionFailureExchangeDefinition();

        public string ExchangeName => "functional-events.app-execution-failures";
        public ExchangeTypes ExchangeType => ExchangeTypes.Fanout;
        public bool IsDurable => true;

        private AppExecutionFailureExchangeDefinition()
        {
        }
    }
}
