/*
 * Ties a list of session properties to one request through RequestId.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests.EngineSessions
{
    using System;

    public class EngineSession
    {
        public Guid RequestId { get; set; }

        public SessionProperty[] SessionProperties { get; set; }
    }
}
