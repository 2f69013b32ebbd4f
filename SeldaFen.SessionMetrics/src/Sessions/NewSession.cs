/*
 * Body for creating a session; the environment id goes in the request path instead.
 */
using System;

namespace SeldaFen.SessionMetrics.Sessions
{
	public class NewSession
	{
		public Guid SessionId { get; set; }
		public Guid ScheduleId { get; set; }
		public SessionProperty[] Properties { get; set; }
	}
}
