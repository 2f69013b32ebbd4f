/*
 * Deletes an application on the session-requests service. The constructor captures the host from
 * the injected settings, and DeleteApplication builds the application's path, appends it to that
 * host and passes the result to the shared micro-service client's Delete.
 */
using System;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.SessionRequests.Clients.Applications
{
    public sealed class ApplicationsService : IApplicationsService
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ApplicationsService(IMicroServiceClient microServiceClient, ISessionRequestsClientSettings settings)
        {
            if (settings == null)
            {
                throw new System.ArgumentNullException(nameof(settings));
            }

            _microServiceClient = microServiceClient ?? throw new System.ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        public async Task DeleteApplication(Guid applicationId)
        {
            // An empty Guid is rejected before any request is made, and the exception message is
            // just the parameter name.
            if (applicationId == System.Guid.Empty)
            {
                throw new System.ArgumentException("applicationId");
            }

            var resource = $"/api/applications/{applicationId}";

            await _microServiceClient.
                Delete(_baseUrl.
                    Append(resource));
        }
    }
}
