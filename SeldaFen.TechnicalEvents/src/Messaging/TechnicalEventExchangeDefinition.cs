/*
 * Describes the durable direct broker exchange for technical event messages; the private
 * constructor makes the static Instance the only object of this type.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.TechnicalEvents.Messaging
{
    public class TechnicalEventExchangeDefinition : IExchangeDefinition
    {
        private TechnicalEventExchangeDefinition(){ }
        public static readonly IExchangeDefinition Instance = new TechnicalEventExchangeDefinition();
        public string ExchangeName => "technical-events.technical-events";
        public ExchangeTypes ExchangeType => ExchangeTypes.Direct;
        public bool IsDurable => true;
    }
}
