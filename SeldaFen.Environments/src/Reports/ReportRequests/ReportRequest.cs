/*
 * A report request record: its id, its report schedule's id and its creation time.
 */
using System;

namespace SeldaFen.Environments.Reports.ReportRequests
{
    public class ReportRequest
    {
        public Guid ReportRequestId { get; set; }

        public Guid ReportScheduleId { get; set; }

        public DateTime Created { get; set; }
    }
}
