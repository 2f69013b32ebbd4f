/*
 * Holds only the LatencyId that belongs to a new latency.
 */
using System;

namespace SeldaFen.SessionMetrics.Latencies
{
	public class NewLatencyResponse
	{
		public Guid LatencyId { get; set; }
	}
}
