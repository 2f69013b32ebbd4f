/*
 * Body sent when creating a session, carrying its ids and initial properties.
 */
using System;

namespace SeldaFen.VirtualUserResults.Dtos.Sessions
{
    public class NewSession
    {
        public Guid SessionId { get; set; }

        public Guid ScheduleId { get; set; }

        public SessionProperty[] Properties { get; set; }
    }
}
