/*
 * Adds and reads the properties attached to one session on the virtual user results service. Both
 * operations share the path api/sessions/{sessionId}/properties under the configured host. Adding
 * sends the whole array in one create call, and reading returns the stored array.
 */
using System;
using System.Threading.Tasks;

using SeldaFen.VirtualUserResults.Dtos.Sessions;

using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.VirtualUserResults.Clients.Sessions
{
    public class SessionPropertiesService : ISessionPropertiesService
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public SessionPropertiesService(IMicroServiceClient microServiceClient, IVirtualUserResultsClientSettings settings)
        {
            if (microServiceClient == null)
                throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient;
            _baseUrl = settings.Host;
        }

        public async Task AddPropertiesBySession(Guid sessionId, SessionProperty[] properties)
        {
            var url = _baseUrl.Append(GetPropertiesUrl(sessionId));

            // The array is sent as a single request body, not one call per property.
            await _microServiceClient.Create(url, properties);
        }

        public async Task<SessionProperty[]> GetPropertiesBySession(Guid sessionId)
        {
            var url = _baseUrl.Append(GetPropertiesUrl(sessionId));

            return await _microServiceClient.Get<SessionProperty[]>(url);
        }

        private string GetPropertiesUrl(Guid sessionId)
        {
            // A single path builder keeps the add and read URLs identical for a given session.
            return $"api/sessions/{sessionId}/properties";
        }
    }
}
