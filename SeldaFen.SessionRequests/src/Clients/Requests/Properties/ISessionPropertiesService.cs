/*
 * Declares session property calls per request: read the properties as an array, or add an array in
 * one call that returns an IHttpCreationResponse.
 */
using SeldaFen.SessionRequests.Dtos.Requests.EngineSessions;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionRequests.Clients.Requests.Properties
{
    public interface ISessionPropertiesService
    {
        Task<SessionProperty[]> GetPropertiesBySessionRequest(Guid requestId);

        Task<IHttpCreationResponse> AddProperties(Guid requestId, SessionProperty[] properties);
    }
}
