/*
 * Report threshold kinds that match ThresholdTypes in both names and values.
 */
namespace SeldaFen.Environments.Reports.ReportThresholds
{
    public enum ReportThresholdTypes
    {
        Measurement = 1,
        Latency = 2,
        LoginTime = 3
    }
}
