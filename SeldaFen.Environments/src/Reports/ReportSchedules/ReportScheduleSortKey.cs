/*
 * Report schedule sort keys, numbered implicitly from zero: Name is 0 and Environment is 3.
 */
namespace SeldaFen.Environments.Reports.ReportSchedules
{
	public enum ReportScheduleSortKey
	{
		Name,
		Email,
		Description,
		Environment
	}
}
