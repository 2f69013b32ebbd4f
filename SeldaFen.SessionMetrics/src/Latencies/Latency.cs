/*
 * Data shape for one latency measurement tied to a session, an environment and a launcher, holding
 * Value, ValueMax, a timestamp and the session's properties.
 */
using SeldaFen.SessionMetrics.Sessions;
using System;

namespace SeldaFen.SessionMetrics.Latencies
{
	public class Latency
	{
		public Guid LatencyId { get; set; }
		public Guid SessionId { get; set; }
		public Guid EnvironmentId { get; set; }
		public string LauncherName { get; set; }
		public double Value { get; set; }
		public double ValueMax { get; set; }
		public DateTime Timestamp { get; set; }
		public SessionProperty[] Properties { get; set; }
	}
}
