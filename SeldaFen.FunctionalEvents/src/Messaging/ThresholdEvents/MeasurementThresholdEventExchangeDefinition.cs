/*
 * Declares the durable fanout exchange that carries measurement threshold event messages. The
 * constructor is private, so the static Instance is the single shared definition.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.FunctionalEvents.Messaging.ThresholdEvents
{
    public class MeasurementThresholdEventExchangeDefinition : IExchangeDefinition
    {
        public static readonly IExchangeDefinition Instance = new MeasurementThresholdEventExchangeDefinition();

        public string ExchangeName => "functional-events.measurement-threshold-events";
        public ExchangeTypes ExchangeType => ExchangeTypes.Fanout;
        public bool IsDurable => true;

        private MeasurementThresholdEventExchangeDefinition()
        {
        }
    }
}
