/*
 * Record of one app execution tied to a session request. TestRunId is nullable, so an execution
 * may belong to no test run; the other Guids default to Guid.Empty when unset.
 */
namespace SeldaFen.SessionRequests.Dtos.AppExecutions
{
    using System;

    public partial class AppExecution
    {
        public Guid EnvironmentId { get; set; }

        public Guid? TestRunId { get; set; }

        public Guid AppExecutionId { get; set; }

        public Guid SessionRequestId { get; set; }

        public Guid AppId { get; set; }

        public Guid ScriptId { get; set; }

        public AppExecutionStates State { get; set; }

        public DateTime Created { get; set; }

        public DateTime LastModified { get; set; }
    }
}
