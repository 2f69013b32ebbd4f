/*
 * Describes the durable fan-out exchange applications.applications. The private constructor makes
 * the static Instance field the only object of this type.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Applications.Messaging.Applications
{
    public class ApplicationExchangeDefinition : IExchangeDefinition
    {
        private ApplicationExchangeDefinition()
        {

        }

        public static readonly IExchangeDefinition Instance = new ApplicationExchangeDefinition();

        public string ExchangeName => "applications.applications";
        public ExchangeTypes ExchangeType => ExchangeTypes.FanOut;
        public bool IsDurable => true;
    }
}
