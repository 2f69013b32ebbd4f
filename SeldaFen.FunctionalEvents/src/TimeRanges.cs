/*
 * Preset time windows whose member names become path segments in range queries.
 */
namespace SeldaFen.FunctionalEvents
{
    public enum TimeRanges : byte
    {
        Last15Minutes = 1,
        Last30Minutes = 2,
        LastHour = 3
    }
}
