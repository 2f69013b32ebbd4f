/*
 * Time slot modes. AlwaysOn is 1, so Daily becomes 2 and Weekly becomes 3.
 */
namespace SeldaFen.Environments.Schedules.TimeSlots
{
	public enum TimeSlotModes
	{
		AlwaysOn = 1,
		Daily,
		Weekly
	}
}
