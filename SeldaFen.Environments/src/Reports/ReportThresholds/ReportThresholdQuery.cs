/*
 * Filter for listing report thresholds; every criterion is nullable, so any of them can be left
 * unset.
 */
using System;

namespace SeldaFen.Environments.Reports.ReportThresholds
{
    public class ReportThresholdQuery
    {
        public Guid? ReportScheduleId { get; set; }
        public Guid? ApplicationId { get; set; }
        public string MeasurementId { get; set; }
        public ReportThresholdTypes? ReportThresholdType { get; set; }
    }
}
