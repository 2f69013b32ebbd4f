/*
 * Broker message for a latency threshold event, pairing the measured latency with the threshold
 * value, plus the launcher name and message text.
 */
using System;
using MideZa.Core.MessageBroker;

namespace SeldaFen.FunctionalEvents.Messaging.ThresholdEvents
{
    public class LatencyThresholdEventMessage : MessageBase
    {
        public Guid EventId { get; set; }
        public Guid ThresholdId { get; set; }
        public Guid EnvironmentId { get; set; }
        public string LauncherName { get; set; }
        public double LatencyValue { get; set; }
        public double ThresholdValue { get; set; }
        public string Message { get; set; }
    }
}
