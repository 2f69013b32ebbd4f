/*
 * Input for creating a report threshold: its type, an optional application, a measurement id,
 * enabled flag and value.
 */
using System;

namespace SeldaFen.Environments.Reports.ReportThresholds
{
    public class NewReportThreshold
    {
        public ReportThresholdTypes ReportThresholdType { get; set; }
        public Guid? ApplicationId { get; set; }
        public string MeasurementId { get; set; }
        public bool IsEnabled { get; set; }
        public double Value { get; set; }
    }
}
