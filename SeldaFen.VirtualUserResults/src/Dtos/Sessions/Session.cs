using System;

namespace SeldaFen.VirtualUserResults.Dtos.Sessions
{
    /// <summary>
    /// This object is the primary dto for use in the client integrations for sessions.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// Unlike NewSession, this also carries EnvironmentId and Created.
        /// </summary>
        public Guid EnvironmentId { get; set; }

        public Guid SessionId { get; set; }

        public Guid ScheduleId { get; set; }

        public DateTime Created { get; set; }

        public SessionProperty[] Properties { get; set; }
    }
}
