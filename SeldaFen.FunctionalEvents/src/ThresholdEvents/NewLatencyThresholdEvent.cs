/*
 * Request body for a new latency threshold event. It carries the measured latency and the
 * threshold, both doubles, along with identifiers and optional custom properties. Validation
 * requires LauncherName and Message; TestRunId may be null.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.FunctionalEvents.ThresholdEvents
{
    public class NewLatencyThresholdEvent
    {
        public Guid ThresholdId { get; set; }
        public Guid EnvironmentId { get; set; }
        public Guid AccountId { get; set; }

        [Required]
        public string LauncherName { get; set; }

        public Guid? TestRunId { get; set; }

        [Required]
        public string Message { get; set; }

        public double LatencyValue { get; set; }
        public double ThresholdValue { get; set; }
        public DateTime Created { get; set; }
        public CustomProperty[] CustomProperties { get; set; }
    }
}
