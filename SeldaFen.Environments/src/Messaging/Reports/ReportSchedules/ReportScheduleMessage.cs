/*
 * Broker message carrying a report schedule id together with its environment's id.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Reports.ReportSchedules
{
    public class ReportScheduleMessage : MessageBase
    {
        public System.Guid ReportScheduleId { get; set; }
        public System.Guid EnvironmentId { get; set; }
    }
}
