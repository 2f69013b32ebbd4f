/*
 * Deletes applications on a remote service. The constructor stores the injected microservice
 * client and the host from the settings. Each delete joins that host with a path holding the
 * application id, then sends a DELETE through the client.
 */
using System;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.VirtualUserResults.Clients.Applications
{
    /// <summary>
    /// Contains access to all resource-endpoints concerning applications
    /// </summary>
    public sealed class ApplicationsService : IApplicationsService
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        /// <summary>
        /// Instantiate a new ApplicationsService object
        /// </summary>
        /// <param name="microServiceClient">(required)</param>
        /// <param name="settings">(required)</param>
        public ApplicationsService
        (
            IMicroServiceClient microServiceClient,
            IVirtualUserResultsClientSettings settings
        )
        {
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient;
            _baseUrl = settings.Host;
        }

        public async Task DeleteApplication(Guid applicationId)
        {
            // An empty id throws here, before any path is built or request is sent.
            if (applicationId == Guid.Empty) throw new ArgumentException(nameof(applicationId));

            // The Guid is interpolated in its default hyphenated form, for example
            // /api/applications/00000000-0000-0000-0000-000000000001.
            string path = $"/api/applications/{applicationId}";

            await _microServiceClient.Delete(_baseUrl.Append(path));
        }
    }
}
