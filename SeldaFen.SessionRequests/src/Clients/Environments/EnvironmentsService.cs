/*
 * Lists and deletes environments on the session-requests service. Each call appends either a fixed
 * path or one built from an id to the host read from settings at construction, then passes it to
 * the injected micro-service client.
 */
using System;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.SessionRequests.Clients.Environments
{
    public sealed class EnvironmentsService : IEnvironmentsService
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public EnvironmentsService(IMicroServiceClient microServiceClient, ISessionRequestsClientSettings settings)
        {
            if (settings == null)
            {
                throw new System.ArgumentNullException(nameof(settings));
            }

            _microServiceClient = microServiceClient ?? throw new System.ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        public async Task<Guid[]> GetAllEnvironments()
        {
            // Null is passed as the second argument, so no query parameters go with the request,
            // and the client's Guid array is returned as is.
            return await _microServiceClient.
                Get<Guid[]>(_baseUrl.Append("api/environments"), null);
        }

        public async Task DeleteEnvironment(Guid environmentId)
        {
            // Guid.Empty fails fast with an ArgumentException before any call is made.
            if (environmentId == System.Guid.Empty)
            {
                throw new System.ArgumentException("environmentId");
            }

            var resource = $"/api/environments/{environmentId}";

            await _microServiceClient.
                Delete(_baseUrl.Append(resource));
        }
    }
}
