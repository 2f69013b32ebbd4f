/*
 * Reads and updates the connector parameter values of one environment through a shared
 * microservice client. Each public method rejects an empty environment id, then builds a relative
 * path under that environment's collection. It appends the path to the host taken from settings
 * and hands the call to the client's Get or Update.
 */
using SeldaFen.Environments.Connectors;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Environments
{
    public class ConnectionParametersClient : IConnectionParametersClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        /// <summary>
        /// Read once from settings.Host in the constructor, so a later change to the settings
        /// object does not affect this client.
        /// </summary>
        private readonly Uri _baseUrl;

        public ConnectionParametersClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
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

        public async Task<ConnectorParameterValue[]> GetAllByEnvironmentId(Guid environmentId)
        {
            // Guid.Empty is rejected here, before any path is built or request is sent.
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            var url = GetBaseUrl(environmentId);
            return await _microServiceClient.Get<ConnectorParameterValue[]>(_baseUrl.Append(url));
        }

        public async Task Update(Guid environmentId, ConnectorParameterValue[] connectorParameterValues)
        {
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            var url = GetBaseUrl(environmentId);
            // Sends the whole array to the collection path itself, not to a per-parameter path.
            await _microServiceClient.Update(_baseUrl.Append(url), connectorParameterValues);
        }

        public async Task Update(Guid environmentId, string parameterId, string parameterValue)
        {
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            // Adds the parameter id as one more path segment, so parameter "p1" targets
            // /api/environments/{id}/connectorparametervalues/p1.
            var url = GetBaseUrl(environmentId) + $"/{parameterId}";
            await _microServiceClient.Update(_baseUrl.Append(url), parameterValue);
        }

        private string GetBaseUrl(Guid environmentId)
        {
            // The Guid is formatted in its default hyphenated form, 8-4-4-4-12 hex digits.
            return $"/api/environments/{environmentId}/connectorparametervalues";
        }
    }
}
