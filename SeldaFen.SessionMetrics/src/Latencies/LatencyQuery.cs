/*
 * Latency filter; EnvironmentId is nullable, so either field may stay unset.
 */
using System;

namespace SeldaFen.SessionMetrics.Latencies
{
	public class LatencyQuery
	{
		public Guid? EnvironmentId { get; set; }
		public string LauncherName { get; set; }
	}
}
