/*
 * Duration of one login step in one session and environment, stored as a whole number, with a
 * timestamp and session properties.
 */
using SeldaFen.SessionMetrics.Sessions;
using System;

namespace SeldaFen.SessionMetrics.LoginTimes
{
	public class LoginTime
	{
		public Guid EnvironmentId { get; set; }
		public string LoginStepId { get; set; }
		public Guid SessionId { get; set; }
		public int Duration { get; set; }
		public DateTime Timestamp { get; set; }
		public SessionProperty[] Properties { get; set; }
	}
}
