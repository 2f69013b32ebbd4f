/*
 * Request body for a new login time threshold event. The login duration is an int and the
 * threshold a double. Unlike the latency event, LauncherName is optional here, and Message is the
 * only field marked Required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.FunctionalEvents.ThresholdEvents
{
    public class NewLoginTimeThresholdEvent
    {
        public Guid ThresholdId { get; set; }
        public Guid EnvironmentId { get; set; }
        public string LauncherName { get; set; }
        public Guid AccountId { get; set; }
        public Guid? TestRunId { get; set; }

        [Required]
        public string Message { get; set; }

        public int LoginDuration { get; set; }
        public double ThresholdValue { get; set; }
        public DateTime Created { get; set; }
        public CustomProperty[] CustomProperties { get; set; }
    }
}
