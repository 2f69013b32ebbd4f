/*
 * Creates sessions under an environment, fetches one session by id and purges old sessions on the
 * virtual user results service. Creation uses the environment-scoped path
 * api/environments/{id}/sessions, while fetch and purge use the top-level api/sessions collection.
 * Every URL is rooted at the host read from settings and sent through the shared microservice
 * client.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using SeldaFen.VirtualUserResults.Dtos.Sessions;

using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.VirtualUserResults.Clients.Sessions
{
    public class SessionsService : ISessionsService
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public SessionsService(IMicroServiceClient microServiceClient, IVirtualUserResultsClientSettings settings)
        {
            if (microServiceClient == null)
                throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient;
            _baseUrl = settings.Host;
        }

        public async Task AddSessionByEnvironment(Guid environmentId, NewSession newSession)
        {
            var url = _baseUrl.Append(GetSessionsUrl(environmentId));

            await _microServiceClient.Create(url, newSession);
        }

        public async Task<Session> GetSessionById(Guid sessionId)
        {
            var url = _baseUrl.Append(GetSessionUrl(sessionId));

            return await _microServiceClient.Get<Session>(url);
        }

        public async Task DeleteOldSessions(DateTime dateLimit, int maxToDelete = 50000)
        {
            // dateLimit and maxToDelete travel as query string values on the DELETE; when no
            // maxToDelete is passed, 50000 is sent.
            var queryParams = new Dictionary<string, object>()
            {
                ["dateLimit"] = dateLimit,
                ["maxToDelete"] = maxToDelete,
            };
            var url = _baseUrl
                .Append(GetCollectionUrl())
                .Append(queryParams);

            await _microServiceClient.Delete(url);
        }

        private string GetSessionsUrl(Guid environmentId)
        {
            return $"api/environments/{environmentId}/sessions";
        }

        private string GetSessionUrl(Guid sessionId)
        {
            // Built on the collection path, for example api/sessions/{sessionId}, so fetch and
            // purge stay under the same root.
            return $"{GetCollectionUrl()}/{sessionId}";
        }

        private string GetCollectionUrl()
        {
            return $"api/sessions";
        }
    }
}
