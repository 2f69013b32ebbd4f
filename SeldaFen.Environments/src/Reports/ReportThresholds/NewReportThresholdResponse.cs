/*
 * Response holding the id of a newly created report threshold.
 */
using System;

namespace SeldaFen.Environments.Reports.ReportThresholds
{
    public class NewReportThresholdResponse
    {
        public Guid ReportThresholdId { get; set; }
    }
}
