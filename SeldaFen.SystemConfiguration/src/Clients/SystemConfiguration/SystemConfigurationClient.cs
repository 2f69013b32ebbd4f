/*
 * Fetches the whole system configuration as one Configuration object through an injected
 * microservice client, from the systemConfiguration path under the Host read from settings at
 * construction.
 */
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients.SystemConfiguration
{
    public sealed class SystemConfigurationClient : ISystemConfigurationClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public SystemConfigurationClient(IMicroServiceClient microServiceClient, ISystemConfigurationClientSettings settings)
        {
            // Settings is checked before its Host is read, and the microservice client is checked
            // just below through the throw expression.
            if (settings == null) { throw new ArgumentNullException("settings"); }

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException("microServiceClient");
            _baseUrl = settings.Host;
        }

        public async Task<Configuration> Get()
        {
            return await _microServiceClient.Get<Configuration>(
                _baseUrl.Append("/api/systemConfiguration"));
        }
    }
}
