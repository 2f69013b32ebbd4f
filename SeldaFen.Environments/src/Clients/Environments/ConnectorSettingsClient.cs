/*
 * Gets and updates the connector settings of one environment, sending each call to the host taken
 * from settings plus an environment-scoped path. Both methods validate the environment id first,
 * and Update also requires a non-null payload. The work is then passed to the microservice client.
 */
using SeldaFen.Environments.Environments.ConnectorSettings;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Environments
{
    public class ConnectorSettingsClient : IConnectorSettingsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        /// <summary>
        /// Host read from settings once in the constructor; every request path is appended to it,
        /// and the readonly field keeps it the same for the life of the client.
        /// </summary>
        private readonly Uri _baseUrl;

        public ConnectorSettingsClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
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

        public async Task<ConnectorSettings> GetByEnvironment(Guid environmentId)
        {
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            var url = GetUrl(environmentId);

            return await _microServiceClient.Get<ConnectorSettings>(_baseUrl.Append(url));
        }

        public async Task Update(Guid environmentId, ConnectorSettingsUpdate connectorSettingsUpdate)
        {
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            // This guard belongs to Update alone, because the read sends no payload.
            if (connectorSettingsUpdate == null)
            {
                throw new ArgumentNullException(nameof(connectorSettingsUpdate));
            }

            var url = GetUrl(environmentId);

            await _microServiceClient.Update(_baseUrl.Append(url), connectorSettingsUpdate);
        }

        /// <summary>
        /// Static because it uses only its argument; for an id g it returns
        /// api/environments/g/connectorSettings, shared by the read and the update.
        /// </summary>
        private static string GetUrl(Guid environmentId)
        {
            return $"api/environments/{environmentId}/connectorSettings";
        }
    }
}
