/*
 * Holds the login step id string used for the total login time.
 */
namespace SeldaFen.SessionMetrics.LoginTimes
{
	public class LoginStepIds
	{
		public LoginStepIds()
		{ }

		public static readonly string TotalLoginTime = "total_login_time";
	}
}
