/*
 * Declares adding a session under an environment, fetching a session by id, and deleting old
 * sessions, with maxToDelete defaulting to 50000.
 */
using SeldaFen.VirtualUserResults.Dtos.Sessions;
using System;
using System.Threading.Tasks;

namespace SeldaFen.VirtualUserResults.Clients.Sessions
{
    public interface ISessionsService
    {
        Task AddSessionByEnvironment(Guid environmentId, NewSession newSession);

        Task<Session> GetSessionById(Guid sessionId);

        Task DeleteOldSessions(DateTime dateLimit, int maxToDelete = 50000);
    }
}
