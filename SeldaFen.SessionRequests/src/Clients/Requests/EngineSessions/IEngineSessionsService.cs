/*
 * Declares engine-session calls per session request: writes take an EngineSessionUpdate, while
 * reads return the separate EngineSession type.
 */
using SeldaFen.SessionRequests.Dtos.Requests.EngineSessions;
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionRequests.Clients.Requests.EngineSessions
{
    public interface IEngineSessionsService
    {
        Task SetEngineSessionBySessionRequest(EngineSessionUpdate engineSession, Guid requestId);

        Task<EngineSession> GetEngineSessionByRequest(Guid requestId);
    }
}
