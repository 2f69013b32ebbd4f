/*
 * Declares the durable fanout exchange that carries latency threshold event messages. The
 * constructor is private, so Instance is the one definition that callers use.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.FunctionalEvents.Messaging.ThresholdEvents
{
    public class LatencyThresholdEventExchangeDefinition : IExchangeDefinition
    {
        public static readonly IExchangeDefinition Instance = new LatencyThresholdEventExchangeDefinition();

        public string ExchangeName => "functional-events.latency-threshold-events";
        public ExchangeTypes ExchangeType => ExchangeTypes.Fanout;
        public bool IsDurable => true;

        private LatencyThresholdEventExchangeDefinition()
        {
        }
    }
}
