/*
 * Message reporting a session request's state. It carries the same ids, launcher, connection
 * start, state, result, test type and session properties as SessionRequestMessage. Unlike that
 * message it has ExtraInformation and lacks Created and LastModifiedDate, so code converting
 * between the two must fill or drop those fields.
 */
namespace SeldaFen.SessionRequests.Messaging.Requests
{
    using SeldaFen.SessionRequests.Dtos.Requests;
    using SeldaFen.SessionRequests.Dtos.Requests.EngineSessions;
    using MideZa.Core.MessageBroker;
    using System;

    public class SessionRequestStateMessage : MessageBase
    {
        public Guid EnvironmentId { get; set; }

        public Guid RequestId { get; set; }

        public Guid ScheduleId { get; set; }

        public Guid AccountId { get; set; }

        public Guid? TestRunId { get; set; }

        public string LauncherName { get; set; }

        public DateTime ConnectionStartTime { get; set; }

        public SessionRequestStates State { get; set; }

        public SessionRequestResults Result { get; set; }

        public TestTypes TestType { get; set; }

        public SessionProperty[] SessionProperties { get; set; }

        public string ExtraInformation { get; set; }
    }
}
