/*
 * Reads EULA settings and records EULA events through an injected microservice client, using
 * separate settings and events paths under the Host captured at construction. One instance serves
 * both the full and the read-only interface.
 */
using SeldaFen.SystemConfiguration.Eula;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients.Eula
{
    public sealed class EulaSettingsClient : IEulaSettingsClient, IEulaSettingsReadOnlyClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public EulaSettingsClient(IMicroServiceClient microServiceClient, ISystemConfigurationClientSettings settings)
        {
            if (settings == null) { throw new ArgumentNullException("settings"); }

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException("microServiceClient");
            _baseUrl = settings.Host;
        }

        public async Task<EulaSettings> GetEulaSettings()
        {
            return await _microServiceClient.Get<EulaSettings>(_baseUrl.Append("/api/eula/settings"));
        }

        public async Task<IHttpCreationResponse> AddEulaEvent(NewEulaEvent newEulaEvent)
        {
            // A null event is rejected before sending. The event is then posted with Create, and
            // the creation response is handed back unchanged.
            if (newEulaEvent == null) { throw new ArgumentNullException("newEulaEvent"); }

            return await _microServiceClient.Create(_baseUrl.Append("/api/eula/events"), newEulaEvent);
        }
    }
}
