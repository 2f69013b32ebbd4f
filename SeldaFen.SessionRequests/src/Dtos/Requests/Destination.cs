/*
 * Pairs a session-request state with a result value.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests
{
    public class Destination
    {
        public SessionRequestStates State { get; set; }

        public SessionRequestResults Result { get; set; }
    }
}
