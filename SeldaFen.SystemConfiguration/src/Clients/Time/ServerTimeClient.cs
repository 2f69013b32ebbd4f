/*
 * Fetches the server's time as a ServerTime through an injected microservice client, from the
 * serverTime path under the Host captured at construction.
 */
using SeldaFen.SystemConfiguration.Time;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients.Time
{
    public sealed class ServerTimeClient : IServerTimeClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ServerTimeClient(IMicroServiceClient microServiceClient, ISystemConfigurationClientSettings settings)
        {
            if (settings == null) { throw new ArgumentNullException("settings"); }

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException("microServiceClient");
            _baseUrl = settings.Host;
        }

        /// <summary>
        /// Nothing is cached here, so each call makes its own request.
        /// </summary>
        public async Task<ServerTime> GetServerTime()
        {
            return await _microServiceClient.Get<ServerTime>(
                _baseUrl.Append("/api/serverTime"));
        }
    }
}
