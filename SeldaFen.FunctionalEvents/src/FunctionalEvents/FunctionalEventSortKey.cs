/*
 * Lists the keys that paged functional event queries accept as their orderBy argument.
 */
namespace SeldaFen.FunctionalEvents.FunctionalEvents
{
	public enum FunctionalEventSortKey
	{
		Timestamp = 0,
		Title = 1,
		Environment = 2
	}
}
