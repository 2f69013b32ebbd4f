/*
 * Reads and replaces the full list of container statuses through an injected microservice client.
 * The Host from settings is stored at construction. GetUri appends one containers path to it for
 * both the read and the update, so both act on the same resource.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Clients;
using SeldaFen.SystemConfiguration.Container;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients.Container
{
    public class ContainerStatusClient : IContainerStatusClient
    {
        private readonly Uri _baseUrl;
        private readonly IMicroServiceClient _microServiceClient;

        public ContainerStatusClient(IMicroServiceClient microServiceClient, ISystemConfigurationClientSettings settings)
        {
            // Settings is checked first because its Host is read below and kept for every later
            // request.
            if(settings == null) { throw new ArgumentNullException("settings"); }

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException("microServiceClient");
            _baseUrl = settings.Host;
        }

        public async Task<ContainerStatus[]> GetAllContainerStatuses()
        {
            return await _microServiceClient.Get<ContainerStatus[]>(GetUri());
        }

        public async Task UpdateContainerStatuses(ContainerStatus[] containerStatuses)
        {
            // The whole array is sent in one update. Because the method is async, this exception
            // reaches the caller through the returned task.
            if (containerStatuses == null) { throw new ArgumentNullException("containerStatuses"); }

            await _microServiceClient.Update(GetUri(), containerStatuses);
        }

        private Uri GetUri()
        {
            return _baseUrl.Append("/api/containers");
        }
    }
}
