/*
 * Defines the durable fanout exchange that carries functional event messages. The private
 * constructor means that the static Instance is the only object.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.FunctionalEvents.Messaging
{
    public class FunctionalEventExchangeDefinition : IExchangeDefinition
    {
        public static readonly IExchangeDefinition Instance = new FunctionalEventExchangeDefinition();

        public string ExchangeName => "functional-events.functional-events";
        public ExchangeTypes ExchangeType => ExchangeTypes.Fanout;
        public bool IsDurable => true;

        private FunctionalEventExchangeDefinition()
        {
        }
    }
}
