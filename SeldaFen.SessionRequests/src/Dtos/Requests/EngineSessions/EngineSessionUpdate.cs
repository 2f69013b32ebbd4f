/*
 * Update payload that holds only the session properties to send.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests.EngineSessions
{
    public class EngineSessionUpdate
    {
        public SessionProperty[] SessionProperties { get; set; }
    }
}
