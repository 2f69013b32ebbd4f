/*
 * Broker message for one login step duration, matching LoginTime field by field except that the
 * properties are named SessionProperties.
 */
using SeldaFen.SessionMetrics.Sessions;
using MideZa.Core.MessageBroker;
using System;

namespace SeldaFen.SessionMetrics.Messaging.LoginTimes
{
	public class LoginTimeMessage : MessageBase
	{
		public Guid EnvironmentId { get; set; }
		public string LoginStepId { get; set; }
		public Guid SessionId { get; set; }
		public int Duration { get; set; }
		public DateTime Timestamp { get; set; }
		public SessionProperty[] SessionProperties { get; set; }
	}
}
