/*
 * Broker message for an application execution failure, adding environment, application and
 * execution identifiers plus a title and text to MessageBase.
 */
using System;
using MideZa.Core.MessageBroker;

namespace SeldaFen.FunctionalEvents.Messaging.Failures
{
    public class AppExecutionFailureMessage : MessageBase
    {
        public Guid EnvironmentId { get; set; }
        public Guid ApplicationId { get; set; }
        public Guid AppExecutionId { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
    }
}
