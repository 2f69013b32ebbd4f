/*
 * Deletes an application on the environments service by sending a DELETE to
 * /api/applications/{id}. The host is read from the injected settings once, in the constructor,
 * and every call appends its path to it and hands the request to the shared microservice client.
 */
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Applications
{
    public sealed class ApplicationsClient : IApplicationsClient
    {
        readonly IMicroServiceClient _microServiceClient;
        readonly Uri _baseUrl;

        public ApplicationsClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        public async Task DeleteApplication(Guid applicationId)
        {
            // An empty Guid is rejected with an ArgumentException before any request is sent.
            if (applicationId == Guid.Empty) throw new ArgumentException(nameof(applicationId));
            var url = string.Format("/api/applications/{0}", applicationId);
            await _microServiceClient.Delete(_baseUrl.Append(url));
        }
    }
}
