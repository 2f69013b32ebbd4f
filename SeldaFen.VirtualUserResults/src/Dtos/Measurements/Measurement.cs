/*
 * A measurement as returned by the service: the session, app execution, environment and
 * application it belongs to, what was measured, when it started and its duration, plus session
 * properties.
 */
using System;

using SeldaFen.VirtualUserResults.Dtos.Sessions;

namespace SeldaFen.VirtualUserResults.Dtos.Measurements
{
    public class Measurement
    {
        public Guid SessionId { get; set; }

        public Guid AppExecutionId { get; set; }

        public string MeasurementId { get; set; }

        public Guid EnvironmentId { get; set; }

        public Guid ApplicationId { get; set; }

        public double Duration { get; set; }

        public DateTime StartTime { get; set; }

        public SessionProperty[] SessionProperties { get; set; }
    }
}
