/*
 * Reads connectors from the environments service: GetAll fetches the whole list from
 * /api/connectors, and GetById fetches one connector from /api/connectors/{connectorId}. Both
 * paths come from the same root string. Each is appended to the host captured from the settings at
 * construction and sent as a GET through the shared microservice client.
 */
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Connectors;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Connectors
{
    public class ConnectorsClient : IConnectorsClient
    {
        readonly IMicroServiceClient _microServiceClient;
        readonly Uri _baseUrl;

        public ConnectorsClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        public async Task<Connector[]> GetAll()
        {
            var url = GetBaseUrl();
            return await _microServiceClient.Get<Connector[]>(_baseUrl.Append(url));
        }

        public async Task<Connector> GetById(string connectorId)
        {
            var url = GetByIdUrl(connectorId);
            return await _microServiceClient.Get<Connector>(_baseUrl.Append(url));
        }

        string GetBaseUrl() 
            => "/api/connectors";
        /// <summary>
        /// For connectorId "c1" this yields /api/connectors/c1, with the id inserted as given.
        /// </summary>
        string GetByIdUrl(string connectorId) 
            => GetBaseUrl() + "/" + connectorId;
    }
}
