/*
 * Response holding the id of a newly created report schedule.
 */
using System;

namespace SeldaFen.Environments.Reports.ReportSchedules
{
    public class NewReportScheduleResponse
    {
        public Guid ReportScheduleId { get; set; }
    }
}
