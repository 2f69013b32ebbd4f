/*
 * Defines the durable topic exchange for report-threshold messages; because the constructor is
 * private, the static Instance is the single object callers receive.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Reports.ReportThresholds
{
    public class ReportThresholdExchangeDefinition : IExchangeDefinition
    {

        private ReportThresholdExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new ReportThresholdExchangeDefinition();

        public string ExchangeName => "environments.report-thresholds";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }
}
