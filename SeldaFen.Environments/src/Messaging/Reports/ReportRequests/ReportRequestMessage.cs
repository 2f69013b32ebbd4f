/*
 * Broker message pairing a report request id with its report schedule's id.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Reports.ReportRequests
{
    public class ReportRequestMessage : MessageBase
    {
        public System.Guid ReportRequestId { get; set; }
        public System.Guid ReportScheduleId { get; set; }
    }
}
