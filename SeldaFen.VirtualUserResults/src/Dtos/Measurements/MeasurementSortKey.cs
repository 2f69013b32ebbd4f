/*
 * Enumeration of measurement sort keys, with Timestamp as its only member.
 */
namespace SeldaFen.VirtualUserResults.Dtos.Measurements
{
    public enum MeasurementSortKey
    {
        Timestamp
    }
}
