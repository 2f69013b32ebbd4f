/*
 * Declares storing an array of properties for a session Guid and reading that session's properties
 * back.
 */
using SeldaFen.VirtualUserResults.Dtos.Sessions;
using System;
using System.Threading.Tasks;

namespace SeldaFen.VirtualUserResults.Clients.Sessions
{
    public interface ISessionPropertiesService
    {
        Task AddPropertiesBySession(Guid sessionId, SessionProperty[] properties);

        Task<SessionProperty[]> GetPropertiesBySession(Guid sessionId);
    }
}
