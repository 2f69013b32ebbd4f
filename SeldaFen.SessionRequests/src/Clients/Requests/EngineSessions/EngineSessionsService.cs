/*
 * Reads and writes the engine session attached to a session request. Both public methods reject an
 * empty request id and derive the same path from it through GetEngineSessionUrl. They append that
 * path to the host captured from settings and call the injected client, using Update for writes
 * and Get for reads, so both address one resource.
 */
using System;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.SessionRequests.Dtos.Requests.EngineSessions;

namespace SeldaFen.SessionRequests.Clients.Requests.EngineSessions
{
    public sealed class EngineSessionsService : IEngineSessionsService
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public EngineSessionsService(IMicroServiceClient microServiceClient, ISessionRequestsClientSettings settings)
        {
            if (settings == null)
            {
                throw new System.ArgumentNullException(nameof(settings));
            }

            _microServiceClient = microServiceClient ?? throw new System.ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        public async Task SetEngineSessionBySessionRequest(EngineSessionUpdate engineSession, Guid requestId)
        {
            // The body is checked before the id, so a call where both are invalid reports the null
            // body.
            if (engineSession == null)
            {
                throw new System.ArgumentNullException(nameof(engineSession));
            }
            if (requestId == System.Guid.Empty)
            {
                throw new System.ArgumentException("requestId");
            }

            var resource = GetEngineSessionUrl(requestId);

            await _microServiceClient.Update<EngineSessionUpdate>(_baseUrl.Append(resource), engineSession);
        }

        public async Task<EngineSession> GetEngineSessionByRequest(Guid requestId)
        {
            if (requestId == System.Guid.Empty)
            {
                throw new System.ArgumentException("requestId");
            }

            var resource = GetEngineSessionUrl(requestId);

            // No query parameters are sent, because the path alone identifies the engine session.
            return await _microServiceClient.Get<EngineSession>(_baseUrl.Append(resource), null);
        }

        /// <summary>
        /// This is the single source of the per-request path, shared by the read and write methods.
        /// </summary>
        private static string GetEngineSessionUrl(Guid requestId)
        {
            return $"api/sessionRequests/{requestId}/engineSession";
        }
    }
}
