/*
 * Byte codes naming events in a session request's life, from connection steps to session end, plus
 * shortage, timeout and abort events.
 */
using System;

namespace SeldaFen.SessionRequests.Dtos.Requests.Events
{
    /// <summary>
    /// Stored as a byte, so values must stay within 0 to 255; no member is 0, so a default value
    /// names no event.
    /// </summary>
    public enum SessionRequestEvents : byte
    {
        ConnectionStarted = 1,
        ConnectionSuccessful = 2,
        ConnectionFailed = 3,
        [Obsolete("SessionStarted is not used anymore, needs to be supported for backwards compatibility")]
        SessionStarted = 4,
        SessionEnded = 5,
        ConnectionEnded = 6,
        NotEnoughAccounts = 7,
        NotEnoughLaunchers = 8,
        ConnectionConfirmationTimeout = 9,
        ConnectionStartTimeout = 10,
        ConnectionAttemptTimeout = 11,
        SessionConfirmationTimeout = 12,
        EngineTimeout = 13,
        ConnectionEndTimeout = 14,
        SessionTimedoutTimeout = 15,
        AbortRequested = 16,
        RemoteSessionDisconnected = 17,
        SessionAbortedTimedOut = 18,
    }
}
