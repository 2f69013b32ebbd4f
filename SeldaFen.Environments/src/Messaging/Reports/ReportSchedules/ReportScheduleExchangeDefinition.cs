/*
 * Names the durable topic exchange for report-schedule messages; the sealed class's private
 * constructor leaves the static Instance, declared last, as its only object.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Reports.ReportSchedules
{
    public sealed class ReportScheduleExchangeDefinition : IExchangeDefinition
    {
        public string ExchangeName => "environments.report-schedules";

        public ExchangeTypes ExchangeType => ExchangeTypes.Topic;

        public bool IsDurable => true;

        private ReportScheduleExchangeDefinition()
        { }

        public static readonly IExchangeDefinition Instance = new ReportScheduleExchangeDefinition();
    }
}
