/*
 * Describes an application execution failure to report, tied to environment, application and
 * execution identifiers. Only Message is marked Required, and TestRunId may be null. Guid fields
 * left unset hold Guid.Empty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SeldaFen.FunctionalEvents.FunctionalEvents.Properties;

namespace SeldaFen.FunctionalEvents.Failures
{
    public class NewAppExecutionFailure
    {
        public Guid EnvironmentId { get; set; }
        public Guid ApplicationId { get; set; }
        public Guid AppExecutionId { get; set; }
        public Guid? TestRunId { get; set; }

        [Required]
        public string Message { get; set; }

        public DateTime Created { get; set; }
        public string Title { get; set; }

        public NewFunctionalEventProperty[] FunctionalEventProperties { get; set; }

        public bool IsInternalError { get; set; }
    }
}
