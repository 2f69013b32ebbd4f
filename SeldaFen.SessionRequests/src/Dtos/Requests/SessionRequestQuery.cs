/*
 * Query filter for session requests; each nullable id and each array may be left null.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests
{
    using System;

    public class SessionRequestQuery
    {
        public Guid? EnvironmentId { get; set; }

        public Guid? ScheduleId { get; set; }

        public Guid? TestRunId { get; set; }

        public SessionRequestStates[] States { get; set; }

        public SessionRequestResults[] Results { get; set; }
    }
}
