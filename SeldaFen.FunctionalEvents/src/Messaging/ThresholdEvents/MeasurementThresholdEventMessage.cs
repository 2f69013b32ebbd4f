/*
 * Broker message for a measurement threshold event, pairing a measured duration with its
 * threshold, both doubles, along with identifiers and message text.
 */
using System;
using MideZa.Core.MessageBroker;

namespace SeldaFen.FunctionalEvents.Messaging.ThresholdEvents
{
    public class MeasurementThresholdEventMessage : MessageBase
    {
        public Guid EventId { get; set; }
        public Guid ThresholdId { get; set; }
        public Guid EnvironmentId { get; set; }
        public double MeasurementDuration { get; set; }
        public double ThresholdValue { get; set; }
        public string Message { get; set; }
    }
}
