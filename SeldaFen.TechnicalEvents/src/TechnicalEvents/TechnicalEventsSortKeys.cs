/*
 * Sort keys for event lists; only creation date is defined.
 */
namespace SeldaFen.TechnicalEvents.TechnicalEvents
{
    public enum TechnicalEventsSortKeys
    {
        CreationDate = 1
    }
}
