/*
 * Fetches an account's login credentials with one GET to /api/accounts/{id}/credentials on the
 * configured host. Both dependencies are checked and stored at construction.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Accounts.Accounts.Credentials;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Accounts.Clients.Accounts.Credentials
{
    public sealed class LoginCredentialsClient : ILoginCredentialsClient
    {
        private const string AccountsBaseUrl = "/api/accounts";

        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        /// <summary>   Initialize a new instance of the <see cref="LoginCredentialsClient"/> class. </summary>
        ///
        /// <param name="microServiceClient">   The micro service client.</param>
        /// <param name="settings">             The settings.</param>
        public LoginCredentialsClient(IMicroServiceClient microServiceClient, IAccountsClientSettings settings)
        {
            // A null client or null settings fails here rather than on the first request.
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient;
            _baseUrl = settings.Host;
        }

        public Task<LoginCredentials> GetLoginCredentialsByAccount(Guid accountId)
        {
            // An empty account id throws before any request is built.
            if (accountId == Guid.Empty) throw new ArgumentException(nameof(accountId));

            // For account Guid g the path is /api/accounts/g/credentials, which is then joined
            // onto the host.
            var uri = $"{AccountsBaseUrl}/{accountId}/credentials";
            return _microServiceClient.Get<LoginCredentials>(_baseUrl.Append(uri), null);
        }
    }
}
