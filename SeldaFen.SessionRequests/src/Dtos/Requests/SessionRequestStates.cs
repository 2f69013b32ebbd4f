/*
 * Byte-coded lifecycle stages of a session request, numbered 1 to 9, so 0 names no stage.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests
{
    public enum SessionRequestStates : byte
    {
        Created = 1,
        ConnectionRequested = 2,
        ConnectionAttempted = 3,
        ConnectionSucceeded = 4,
        SessionStarted = 5,
        SessionEnded = 6,
        RequestEnded = 7,
        SessionTimedOut = 8,
        SessionAborted = 9
    }
}
