/*
 * Payload for creating a session request. TestRunId and AccountId are nullable and may be left
 * out. UseLauncher starts as true, so a caller must set it to false to opt out.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests
{
    using SeldaFen.SessionRequests.Dtos.Requests.EngineSessions;
    using System;

    public class NewSessionRequest
    {
        public Guid ScheduleId { get; set; }

        public Guid? TestRunId { get; set; }

        public SessionProperty[] SessionProperties { get; set; }

        public Guid? AccountId { get; set; }

        public string LauncherName { get; set; }

        public bool UseLauncher { get; set; } = true;

        public TestTypes TestType { get; set; }
    }
}
