/*
 * Filter by an optional environment id and a set of login step ids.
 */
using System;

namespace SeldaFen.SessionMetrics.LoginTimes
{
	public class LoginTimeQuery
	{
		public Guid? EnvironmentId { get; set; }
		public string[] LoginStepIds { get; set; }
	}
}
