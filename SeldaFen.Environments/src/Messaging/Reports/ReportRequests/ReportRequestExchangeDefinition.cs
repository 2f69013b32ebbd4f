/*
 * Names the durable topic exchange for report-request messages; the class is sealed with a private
 * constructor, so the static Instance is its only object.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Reports.ReportRequests
{
    public sealed class ReportRequestExchangeDefinition : IExchangeDefinition
    {

        private ReportRequestExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new ReportRequestExchangeDefinition();

        public string ExchangeName => "environments.report-requests";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;
    }
}
