/*
 * Lists, fetches and creates account requests on the accounts service through the injected
 * microservice client, appending each path to the configured Host. Listing and creation sit under
 * an environment's route, while a single request is fetched by its own ID from a top-level route.
 * Empty GUIDs and a null body are rejected before any call is made.
 */
using SeldaFen.Accounts.Requests;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Accounts.Clients.Requests
{
    public sealed class AccountRequestsClient : IAccountRequestsClient, IAccountRequestsReadOnlyClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public AccountRequestsClient(IMicroServiceClient microServiceClient, IAccountsClientSettings settings)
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

        public Task<AccountRequest[]> GetAccountRequestsByEnvironment(Guid environmentId)
        {
            if (environmentId == default(Guid))
            {
                throw new ArgumentException(nameof(environmentId));
            }

            var uri = GetAccountRequestsBaseUri(environmentId);
            // Returns every request recorded for the environment as one array, with no paging.
            return _microServiceClient.Get<AccountRequest[]>(_baseUrl.Append(uri));
        }

        public Task<AccountRequest> GetAccountRequestById(Guid accountRequestId)
        {
            if (accountRequestId == default(Guid))
            {
                throw new ArgumentException(nameof(accountRequestId));
            }

            // A lookup by request ID needs no environment, so this path sits outside the
            // environment route.
            var uri = $"/api/accountRequests/{accountRequestId}";
            return _microServiceClient.Get<AccountRequest>(_baseUrl.Append(uri));
        }

        public Task<IHttpCreationResponse<NewAccountRequestResponse>> CreateAccountRequest(Guid environmentId, NewAccountRequest newAccountRequest)
        {
            if (environmentId == default(Guid))
            {
                throw new ArgumentException(nameof(environmentId));
            }

            if (newAccountRequest == null)
            {
                throw new ArgumentNullException(nameof(newAccountRequest));
            }

            var uri = GetAccountRequestsBaseUri(environmentId);
            // Posts the requested group IDs to the environment's request collection and expects a
            // response carrying the new request's ID.
            return _microServiceClient.Create<NewAccountRequest, NewAccountRequestResponse>(_baseUrl.Append(uri), newAccountRequest);
        }

        private static string GetAccountRequestsBaseUri(Guid environmentId)
        {
            // Shared by listing and creation, so both hit
            // /api/environments/{environmentId}/accountRequests.
            return $"/api/environments/{environmentId}/accountRequests";
        }
    }
}
