/*
 * Message broker form of a measurement, based on MessageBase. It carries the same properties as
 * Measurement except SessionId, plus a RequestId, so values can be copied across by name.
 */
using System;

using SeldaFen.VirtualUserResults.Dtos.Sessions;
using MideZa.Core.MessageBroker;

namespace SeldaFen.VirtualUserResults.Messaging.Measurements
{
    public class MeasurementMessage : MessageBase
    {
        public Guid RequestId { get; set; }

        public Guid AppExecutionId { get; set; }

        public string MeasurementId { get; set; }

        public Guid ApplicationId { get; set; }

        public Guid EnvironmentId { get; set; }

        public DateTime StartTime { get; set; }

        public double Duration { get; set; }

        public SessionProperty[] SessionProperties { get; set; }
    }
}
