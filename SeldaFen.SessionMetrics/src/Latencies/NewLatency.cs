/*
 * Input for a new latency: values and timestamp only, with no ids.
 */
using System;

namespace SeldaFen.SessionMetrics.Latencies
{
	public class NewLatency
	{
		public double Value { get; set; }
		public double ValueMax { get; set; }
		public DateTime Timestamp { get; set; }
	}
}
