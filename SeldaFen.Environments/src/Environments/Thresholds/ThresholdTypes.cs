/*
 * Threshold kinds numbered 1 to 3. ReportThresholdTypes uses the same names and values.
 */
namespace SeldaFen.Environments.Environments.Thresholds
{
    public enum ThresholdTypes
    {
        Measurement = 1,
        Latency = 2,
        LoginTime = 3
    }
}
