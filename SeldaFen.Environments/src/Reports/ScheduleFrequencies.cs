/*
 * Frequencies stored as bytes. Only Daily is set explicitly to 1, so Monthly is 2 and Weekly is 3.
 */
namespace SeldaFen.Environments.Reports
{
	public enum ScheduleFrequencies : byte
	{
		Daily = 1,
		Monthly,
		Weekly
	}
}
