using System;
using System.Threading.Tasks;
using SeldaFen.SessionMetrics.Sessions;

namespace SeldaFen.SessionMetrics.Clients.Sessions
{
    /// <summary>
    /// Lookup-only contract. ISessionsClient extends it with create and delete, so a dependency
    /// typed as this interface cannot write.
    /// </summary>
    public interface ISessionsReadOnlyClient
    {
        /// <summary>
        /// Fetches the session information
        /// </summary>
        /// <param name="sessionId">The id of the session to fetch</param>
        /// <returns>Session data</returns>
        /// <exception cref="ArgumentException">Is thrown if sessionId is empty</exception>
        Task<Session> GetSessionById(Guid sessionId);
    }
}
