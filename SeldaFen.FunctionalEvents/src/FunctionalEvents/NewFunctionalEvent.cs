/*
 * Carries a functional event to create. Type and creation time are marked Required, while the
 * title, environment, test run and properties are optional.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SeldaFen.FunctionalEvents.FunctionalEvents.Properties;

namespace SeldaFen.FunctionalEvents.FunctionalEvents
{
    public class NewFunctionalEvent
    {
        [Required]
        public FunctionalEventTypes EventType { get; set; }

        [Required]
        public DateTime Created { get; set; }

        public string Title { get; set; }
        public Guid? EnvironmentId { get; set; }
        public Guid? TestRunId { get; set; }
        public NewFunctionalEventProperty[] Properties { get; set; }
    }
}
