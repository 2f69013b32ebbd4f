/*
 * Names the durable topic exchange for report-image messages; its private constructor leaves the
 * static Instance as the only object callers can use.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Reports.ReportImages
{
    public class ReportImageExchangeDefinition : IExchangeDefinition
    {

        private ReportImageExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new ReportImageExchangeDefinition();

        public string ExchangeName => "environments.report-images";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }
}
