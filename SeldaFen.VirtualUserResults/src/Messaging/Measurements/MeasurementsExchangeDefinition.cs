/*
 * Describes the durable topic exchange virtual-user-results.measurements; the private constructor
 * leaves the static Instance as the only object of this type.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.VirtualUserResults.Messaging.Measurements
{
    public sealed class MeasurementsExchangeDefinition : IExchangeDefinition
    {
        private MeasurementsExchangeDefinition() { }

        public string ExchangeName => "virtual-user-results.measurements";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;

        public static readonly IExchangeDefinition Instance = new MeasurementsExchangeDefinition();
    }
}
