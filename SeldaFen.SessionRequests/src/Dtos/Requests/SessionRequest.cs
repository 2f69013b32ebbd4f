/*
 * Full view of one session request: its state, result, timing and session properties. TestRunId,
 * SessionStartTime and SessionEndTime are nullable and may be unset. ConnectionStartTime and
 * AccountId are not nullable, so when unset they hold DateTime.MinValue and Guid.Empty.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests
{
    using SeldaFen.SessionRequests.Dtos.Requests.EngineSessions;
    using System;

    public class SessionRequest
    {
        public Guid RequestId { get; set; }

        public Guid EnvironmentId { get; set; }

        public Guid ScheduleId { get; set; }

        public Guid? TestRunId { get; set; }

        public DateTime Created { get; set; }

        public DateTime StateLastModified { get; set; }

        public SessionRequestStates State { get; set; }

        public SessionRequestResults Result { get; set; }

        public TestTypes TestType { get; set; }

        public Guid AccountId { get; set; }

        public string LauncherName { get; set; }

        public DateTime ConnectionStartTime { get; set; }

        public DateTime? SessionStartTime { get; set; }

        public DateTime? SessionEndTime { get; set; }

        public SessionProperty[] SessionProperties { get; set; }
    }
}
