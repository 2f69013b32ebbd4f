using System;
using System.Threading.Tasks;
using SeldaFen.SessionMetrics.Sessions;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.SessionMetrics.Clients.Sessions.Properties
{
    /// <summary>
    /// Read side of session properties. A dependency typed as this interface can list a session's
    /// properties but not add them.
    /// </summary>
    public interface ISessionPropertiesReadOnlyClient
    {
        /// <summary>
        /// Fetches all session properties attached to a specific session
        /// </summary>
        /// <param name="sessionId">Id of the session.</param>
        /// <returns>Array of session properties</returns>
        Task<SessionProperty[]> GetPropertiesBySession(Guid sessionId);

       
    }
}
