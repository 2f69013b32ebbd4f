/*
 * Reads and adds the properties of a session request. Both methods reject an empty request id and
 * derive one collection path from it through GetCollectionUrl, appended to the host captured from
 * settings. Reads go through the client's Get with no parameters, and additions go through Create
 * with the whole property array as the body.
 */
using System;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.SessionRequests.Dtos.Requests.EngineSessions;

namespace SeldaFen.SessionRequests.Clients.Requests.Properties
{
    public sealed class SessionPropertiesService : ISessionPropertiesService
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public SessionPropertiesService(IMicroServiceClient microServiceClient, ISessionRequestsClientSettings settings)
        {
            if (settings == null)
            {
                throw new System.ArgumentNullException(nameof(settings));
            }

            _microServiceClient = microServiceClient ?? throw new System.ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        public async Task<SessionProperty[]> GetPropertiesBySessionRequest(Guid requestId)
        {
            if (requestId == System.Guid.Empty)
            {
                throw new System.ArgumentException("requestId");
            }

            var resource = GetCollectionUrl(requestId);
            return await _microServiceClient.Get<SessionProperty[]>(_baseUrl.Append(resource), null);
        }

        public async Task<IHttpCreationResponse> AddProperties(Guid requestId, SessionProperty[] properties)
        {
            if (requestId == System.Guid.Empty)
            {
                throw new System.ArgumentException("requestId");
            }

            // Only null is rejected, so an empty array is passed on to Create unchanged.
            if (properties == null)
            {
                throw new System.ArgumentNullException(nameof(properties));
            }

            var resource = GetCollectionUrl(requestId);

            // The caller receives the client's creation response unchanged.
            return await _microServiceClient.Create(_baseUrl.Append(resource), properties);
        }


        /// <summary>
        /// Shared by the read and create methods so both address the same collection.
        /// </summary>
        private static string GetCollectionUrl(Guid requestId)
        {
            return $"api/sessionRequests/{requestId}/properties";
        }
    }
}
