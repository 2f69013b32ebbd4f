/*
 * A stored session as GetSessionById returns it, with its environment, schedule, creation time and
 * properties.
 */
using System;

namespace SeldaFen.SessionMetrics.Sessions
{
	public class Session
	{
		public Guid EnvironmentId { get; set; }
		public Guid SessionId { get; set; }
		public Guid ScheduleId { get; set; }
		public DateTime Created { get; set; }
		public SessionProperty[] SessionProperties { get; set; }
	}
}
