using System;
using System.Threading.Tasks;
using SeldaFen.SessionMetrics.Sessions;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.SessionMetrics.Clients.Sessions
{
    /// <summary>
    /// Write contract for sessions, extending the read-only lookup with creation inside an
    /// environment and bulk deletion of old sessions. maxToDelete defaults to 50000.
    /// </summary>
    public interface ISessionsClient: ISessionsReadOnlyClient
    {
        /// <summary>
        /// Adds a session
        /// </summary>
        /// <param name="environmentId">The id of the environment to work in.</param>
        /// <param name="newSession">The session to add</param>
        /// <returns>Http Creation Response</returns>
        Task<IHttpCreationResponse> AddSessionByEnvironment(Guid environmentId, NewSession newSession);

        /// <summary>
        /// Deletes sessions before
        /// </summary>
        /// <param name="dateLimit">Datetime to delete before</param>
        /// <param name="maxToDelete">Maximum to delete</param>
        Task DeleteOldSessions(DateTime dateLimit, int maxToDelete = 50000);
    }
}
