/*
 * Wraps the credentials endpoints of the applications service in typed async calls. Each call
 * validates its identifiers, builds a path under /api/applications/{applicationId}/credentials and
 * hands it, with any body, to the injected IMicroServiceClient. The host comes from
 * IApplicationsClientSettings once, at construction, and every path is joined onto it with Append.
 * The all-entries read uses GetBaseUrl plus "/all". Create, update, delete and the single-key read
 * all address one environment and account pair beneath that prefix.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.ApplicationCredentials;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Applications.Clients.ApplicationCredentials
{
    public sealed class ApplicationCredentialsClient : IApplicationCredentialsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        /// <summary>
        /// Settings are checked before Host is read, so a missing settings object raises
        /// ArgumentNullException instead of a NullReferenceException. Host is read only here, so
        /// the client keeps the Uri it got at construction.
        /// </summary>
        public ApplicationCredentialsClient(IMicroServiceClient microServiceClient, IApplicationsClientSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        /// <summary>
        /// Fetches every credentials entry of one application; id A gives
        /// /api/applications/A/credentials/all. Because the method is async, an empty id shows up
        /// as a faulted task when awaited, not at the call itself.
        /// </summary>
        public async Task<Credentials[]> GetAllCredentialsByApplication(Guid applicationId)
        {
            if (applicationId == Guid.Empty) throw new ArgumentException(nameof(applicationId));
            var url = GetBaseUrl(applicationId) + "/all";
            return await _microServiceClient.Get<Credentials[]>(_baseUrl.Append(url));
        }

        public async Task<Credentials> GetCredentialsByKey(Guid environmentId, Guid accountId, Guid applicationId)
        {
            if (environmentId == Guid.Empty) throw new ArgumentException(nameof(environmentId));
            if (accountId == Guid.Empty) throw new ArgumentException(nameof(accountId));
            if (applicationId == Guid.Empty) throw new ArgumentException(nameof(applicationId));
            var url = GetBaseUrl(applicationId);
            // The environment and account ids become path segments, not a query string:
            // /api/applications/A/credentials/environments/E/accounts/C.
            var urlWithQueryParameters = $"{url}/environments/{environmentId}/accounts/{accountId}";
            return await _microServiceClient.Get<Credentials>(_baseUrl.Append(urlWithQueryParameters));
        }

        /// <summary>
        /// All four checks run before the URL is built, so bad input sends no request. The creation
        /// call targets the same environment and account path that GetCredentialsByKey reads.
        /// </summary>
        public async Task<IHttpCreationResponse> CreateCredentials(Guid environmentId, Guid accountId, Guid applicationId, NewCredentials newCredentials)
        {
            if (environmentId == Guid.Empty) throw new ArgumentException(nameof(environmentId));
            if (accountId == Guid.Empty) throw new ArgumentException(nameof(accountId));
            if (applicationId == Guid.Empty) throw new ArgumentException(nameof(applicationId));
            if (newCredentials == null) throw new ArgumentNullException(nameof(newCredentials));
                
            var url = GetBaseUrl(applicationId);
            var urlWithQueryParameters = $"{url}/environments/{environmentId}/accounts/{accountId}";
            return await _microServiceClient.Create(_baseUrl.Append(urlWithQueryParameters), newCredentials);
        }

        public async Task UpdateCredentials(Guid environmentId, Guid accountId, Guid applicationId, CredentialsUpdate credentialsUpdate)
        {
            if (environmentId == Guid.Empty) throw new ArgumentException(nameof(environmentId));
            if (accountId == Guid.Empty) throw new ArgumentException(nameof(accountId));
            if (applicationId == Guid.Empty) throw new ArgumentException(nameof(applicationId));
            if (credentialsUpdate == null) throw new ArgumentNullException(nameof(credentialsUpdate));
            var url = GetBaseUrl(applicationId);
            var urlWithQueryParameters = $"{url}/environments/{environmentId}/accounts/{accountId}";
            await _microServiceClient.Update(_baseUrl.Append(urlWithQueryParameters), credentialsUpdate);
        }

        public async Task DeleteCredentials(Guid environmentId, Guid accountId, Guid applicationId)
        {
            if (environmentId == Guid.Empty) throw new ArgumentException(nameof(environmentId));
            if (accountId == Guid.Empty) throw new ArgumentException(nameof(accountId));
            if (applicationId == Guid.Empty) throw new ArgumentException(nameof(applicationId));
            var url = GetBaseUrl(applicationId);
            var urlWithQueryParameters = $"{url}/environments/{environmentId}/accounts/{accountId}";
            await _microServiceClient.Delete(_baseUrl.Append(urlWithQueryParameters));
        }


        /// <summary>
        /// Shared prefix for every call in this class. The id is written in Guid's default
        /// hyphenated text form.
        /// </summary>
        private static string GetBaseUrl(Guid applicationId)
        {
            return $"/api/applications/{applicationId}/credentials";
        }
    }
}
