/*
 * Describes a login failure to report for an environment. It may carry a test run and attached
 * properties, and its Message is required by validation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SeldaFen.FunctionalEvents.FunctionalEvents.Properties;

namespace SeldaFen.FunctionalEvents.Failures
{
    public class NewLoginFailure
    {
        public Guid EnvironmentId { get; set; }
        public Guid? TestRunId { get; set; }

        [Required]
        public string Message { get; set; }

        public DateTime Created { get; set; }
        public NewFunctionalEventProperty[] FunctionalEventProperties { get; set; }
    }
}
