/*
 * Sends the connection request for one session request to the service through the client's Update.
 * The path is built from the request id and sits under the host taken from settings.
 */
using System;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.SessionRequests.Dtos.Requests;

namespace SeldaFen.SessionRequests.Clients.Requests.ConnectionRequest
{
    public sealed class ConnectionRequestService : IConnectionRequestService
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ConnectionRequestService(IMicroServiceClient microServiceClient, ISessionRequestsClientSettings clientSettings)
        {
            if (clientSettings == null)
            {
                throw new ArgumentNullException(nameof(clientSettings));
            }

            _microServiceClient = microServiceClient;
            _baseUrl = clientSettings.Host;
        }

        /// <summary>
        /// The body is validated before the id, so a null body with an empty id reports the null
        /// body.
        /// </summary>
        public async Task SetConnectionRequestBySessionRequest(Dtos.Requests.ConnectionRequest connectionRequest, Guid requestId)
        {
            if (connectionRequest == null)
            {
                throw new System.ArgumentNullException(nameof(connectionRequest));
            }

            if (requestId == System.Guid.Empty)
            {
                throw new System.ArgumentException("requestId");
            }

            // Interpolating the Guid uses its default hyphenated form, so the id appears in the
            // path with its dashes.
            string resource = $"/api/sessionRequests/{requestId}/connectionRequest";

            await _microServiceClient.Update(_baseUrl.Append(resource), connectionRequest);
        }
    }
}
