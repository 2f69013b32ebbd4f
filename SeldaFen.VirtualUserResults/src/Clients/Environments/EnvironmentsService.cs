/*
 * Lists and deletes environments on a remote service. The constructor keeps the injected
 * microservice client and the host from the settings. Both public methods append the shared
 * collection path from GetCollectionUri to that host, and the delete adds the environment id as a
 * further segment. The client then sends a GET, read back as an array of environment Guids, or a
 * DELETE.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SeldaFen.VirtualUserResults.Clients.Environments;
using SeldaFen.VirtualUserResults.Dtos;
using SeldaFen.VirtualUserResults.Dtos.Sessions;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.VirtualUserResults.Clients.Environments
{
    /// <summary>
    /// Contains access to all resource-endpoints concerning environments
    /// </summary>
    public sealed class EnvironmentsService : IEnvironmentsService
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        /// <summary>
        /// Instantiate a new EnvironmentsService object
        /// </summary>
        /// <param name="microServiceClient">(required)</param>
        /// <param name="settings">(required)</param>
        public EnvironmentsService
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


        public async Task<Guid[]> GetAllEnvironments()
        {
            Uri requestUri = _baseUrl.Append(GetCollectionUri());
            return await _microServiceClient.Get<Guid[]>(requestUri);
        }

        private string GetCollectionUri()
        {
            return $"/api/environments";
        }

        public async Task DeleteEnvironment(Guid environmentId)
        {
            // Guid.Empty is rejected before the URI is built, so no request is sent for an unset
            // id.
            if (environmentId == Guid.Empty) throw new ArgumentException(nameof(environmentId));

            Uri requestUri = _baseUrl.Append($"{GetCollectionUri()}/{environmentId}");
            await _microServiceClient.Delete(requestUri);
        }
    }
}
