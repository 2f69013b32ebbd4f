/*
 * Broker message for one latency, with its ids, launcher name, Value, timestamp and session
 * properties; unlike Latency, it has no ValueMax.
 */
using SeldaFen.SessionMetrics.Sessions;
using MideZa.Core.MessageBroker;
using System;

namespace SeldaFen.SessionMetrics.Messaging.Latencies
{
	public class LatencyMessage : MessageBase
	{
		public Guid LatencyId { get; set; }
		public Guid EnvironmentId { get; set; }
		public string LauncherName { get; set; }
		public Guid SessionId { get; set; }
		public double Value { get; set; }
		public DateTime Timestamp { get; set; }
		public SessionProperty[] SessionProperties { get; set; }
	}
}
