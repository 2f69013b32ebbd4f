/*
 * Fetches the parameter definitions of one connector as a ConnectorParameter array with a GET on
 * the configured host. The path is built by string concatenation from the connectors root, so
 * GetAllByConnectorId("abc") requests /api/connectors/abc/parameters, appended to the host
 * captured from the settings at construction.
 */
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Connectors;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Connectors
{
    public class ConnectorParametersClient : IConnectorParametersClient
    {
        readonly IMicroServiceClient _microServiceClient;
        readonly Uri _baseUrl;

        public ConnectorParametersClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        public async Task<ConnectorParameter[]> GetAllByConnectorId(string connectorId)
        {
            var url = GetConnectorParametersUrl(connectorId);
            return await _microServiceClient.Get<ConnectorParameter[]>(_baseUrl.Append(url));
        }

        string GetBaseUrl()
        {
            return "/api/connectors";
        }

        /// <summary>
        /// The path is built on the root returned by GetBaseUrl, so changing that root moves this
        /// route too.
        /// </summary>
        string GetConnectorParametersUrl(string connectorId) 
            => GetBaseUrl() + "/" + connectorId + "/parameters";
    }
}
