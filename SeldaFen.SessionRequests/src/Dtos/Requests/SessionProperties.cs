/*
 * Holds the session property key name RemoteSessionType as a static string.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests
{
    public static class SessionProperties
    {
        public static string RemoteSessionType = "RemoteSessionType";
    }
}
