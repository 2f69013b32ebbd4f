/*
 * Input that changes only a report threshold's enabled flag and value.
 */
namespace SeldaFen.Environments.Reports.ReportThresholds
{
    public class ReportThresholdUpdate
    {
        public bool IsEnabled { get; set; }
        public double Value { get; set; }
    }
}
