/*
 * A stored event on a session request, with its type, free-form extra text and creation time.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests.Events
{
    using System;

    public class SessionRequestEvent
    {
        public Guid RequestId { get; set; }
        public SessionRequestEvents EventType { get; set; }
        public string ExtraInformation { get; set; }
        public DateTime Created { get; set; }
    }
}
