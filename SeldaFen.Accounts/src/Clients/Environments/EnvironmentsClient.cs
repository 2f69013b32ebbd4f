/*
 * Calls the accounts service's environment endpoints through the injected microservice client,
 * appending each path to the Host read from the settings at construction. One class backs both the
 * full and read-only interfaces: listing returns environment IDs as GUIDs, and deletion addresses
 * a single environment by its ID.
 */
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Accounts.Clients.Environments
{
    public sealed class EnvironmentsClient : IEnvironmentsClient, IEnvironmentsReadOnlyClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public EnvironmentsClient(IMicroServiceClient microServiceClient, IAccountsClientSettings settings)
        {
            if (microServiceClient == null)
            {
                throw new ArgumentNullException(nameof(microServiceClient));
            }

            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        public Task<Guid[]> GetAllEnvironments()
        {
            return _microServiceClient.Get<Guid[]>(_baseUrl.Append("/api/environments"));
        }

        public Task DeleteEnvironment(Guid environmentId)
        {
            // An empty GUID is rejected before any request is sent, and the exception message is
            // only the parameter name.
            if (environmentId == default(Guid))
            {
                throw new ArgumentException(nameof(environmentId));
            }

            var uri = $"/api/environments/{environmentId}";
            return _microServiceClient.Delete(_baseUrl.Append(uri));
        }
    }
}
