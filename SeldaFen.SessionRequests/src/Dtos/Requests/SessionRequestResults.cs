/*
 * Byte codes for how a session request finished, several of them split by whether a session had
 * begun.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests
{
    public enum SessionRequestResults : byte
    {
        ConnectionConfirmationTimeout = 1,
        NotEnoughLaunchers = 2,
        NotEnoughAccounts = 3,
        ConnectionStartTimeout = 4,
        ConnectionAttemptTimeout = 5,
        ConnectionFailed = 6,
        ConnectionEndedWithoutSession = 7,
        SessionConfirmationTimeout = 8,
        EngineTimeoutInSession = 9,
        ConnectionEndedWithSession = 10,
        ConnectionEndTimeout = 11,
        RequestSuccessful = 12,
        /// <summary>
        /// Undefined is 13, not 0, so a default-initialized value of 0 matches no member.
        /// </summary>
        Undefined = 13,
        RequestAbortedBeforeSession = 14,
        RequestAbortedWithSession = 15,
        RemoteSessionDisconnected = 16,
    }
}
