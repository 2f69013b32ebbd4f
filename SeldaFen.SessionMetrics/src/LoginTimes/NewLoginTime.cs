/*
 * Input for one login step duration, carrying no session or environment ids.
 */
using System;

namespace SeldaFen.SessionMetrics.LoginTimes
{
	public class NewLoginTime
	{
		public string LoginStepId { get; set; }
		public int Duration { get; set; }
		public DateTime Timestamp { get; set; }
	}
}
