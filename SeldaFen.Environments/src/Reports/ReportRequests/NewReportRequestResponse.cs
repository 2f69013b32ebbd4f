/*
 * Response giving a new report request's id and its schedule id.
 */
using System;

namespace SeldaFen.Environments.Reports.ReportRequests
{
    public class NewReportRequestResponse
    {
        public Guid ReportRequestId { get; set; }

        public Guid ReportScheduleId { get; set; }
    }
}
