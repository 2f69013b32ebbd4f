/*
 * Message about an app execution. Its fields match AppExecution without State and LastModified,
 * and its TestRunId may be null.
 */
namespace SeldaFen.SessionRequests.Messaging.AppExecutions
{
    using MideZa.Core.MessageBroker;
    using System;

    public class AppExecutionMessage : MessageBase
    {
        public Guid EnvironmentId { get; set; }

        public Guid SessionRequestId { get; set; }

        public Guid AppExecutionId { get; set; }

        public Guid AppId { get; set; }

        public Guid ScriptId { get; set; }

        public Guid? TestRunId { get; set; }

        public DateTime Created { get; set; }
    }
}
