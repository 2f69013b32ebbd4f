/*
 * Message carrying an app execution's state and last-modified time. It names the application id
 * ApplicationId, while AppExecution and AppExecutionMessage call it AppId, so any code copying
 * between them has to pair these two names explicitly.
 */
namespace SeldaFen.SessionRequests.Messaging.AppExecutions.States
{
    using SeldaFen.SessionRequests.Dtos.AppExecutions;
    using MideZa.Core.MessageBroker;
    using System;

    public class AppExecutionStateMessage : MessageBase
    {
        public Guid EnvironmentId { get; set; }

        public Guid SessionRequestId { get; set; }

        public Guid AppExecutionId { get; set; }

        public Guid ApplicationId { get; set; }

        public Guid ScriptId { get; set; }

        public Guid? TestRunId { get; set; }

        public AppExecutionStates State { get; set; }

        public DateTime LastModified { get; set; }
    }
}
