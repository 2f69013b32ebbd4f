/*
 * Declares no members, so only its type carries meaning.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests
{
    public class SessionRequestKeepAlive
    {
    }
}
