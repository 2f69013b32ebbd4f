/*
 * Obtains OAuth client-credentials access tokens through an OpenID Connect client, caches the
 * latest one and hands it out to callers. An async reader-writer lock guards the cached token:
 * reads share the lock, while initial authentication and refresh take it exclusively, so a token
 * request never overlaps a read. Refresh and initial authentication both go through the same token
 * request.
 */
using System;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel;
using IdentityModel.Client;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Nito.AsyncEx;

namespace MideZa.HttpClients.Authentication
{
    /// <inheritdoc />
    /// <summary>
    /// Manages storage and refreshing of tokens. 
    /// </summary>
    public class OpenIdConnectTokenManager : ITokenManager
    {
        private readonly IOpenIdConnectClient _client;
        private readonly ClientCredentials _clientCredentials;
        private readonly ILogger<OpenIdConnectTokenManager> _logger;
        /// <summary>
        /// Readers may hold this lock together, but a writer excludes everyone, so callers of
        /// GetTokenAsync wait while a new token is being fetched.
        /// </summary>
        private readonly AsyncReaderWriterLock _lock = new AsyncReaderWriterLock();
        /// <summary>
        /// Null until the first authentication has run.
        /// </summary>
        private string _token;
        
        /// <inheritdoc />
        public OpenIdConnectTokenManager(
            IOpenIdConnectClient client,
            IOptions<ClientCredentials> clientCredentials,
            ILogger<OpenIdConnectTokenManager> logger)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));
            _clientCredentials = clientCredentials?.Value
                ?? throw new ArgumentNullException(nameof(clientCredentials));
            _logger = logger
                ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <inheritdoc />
        public async Task<bool> AttemptAuthenticationAsync(CancellationToken cancellationToken)
        {
            // The writer lock is held across the whole network call, so concurrent readers get the
            // new token rather than the old one.
            using(_lock.WriterLock())
                return await Authenticate(cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public Task<string> GetTokenAsync(CancellationToken cancellationToken)
        {
            using(_lock.ReaderLock())
                return Task.FromResult(_token);
        }

        /// <inheritdoc />
        public async Task<string> RefreshTokenAsync(
            string rejectedToken,
            CancellationToken cancellationToken)
        {
            using(_lock.WriterLock())
            {
                // This comparison stops duplicate refreshes. If two callers both reject token "A",
                // the first replaces it with "B". The second then sees "A" is not "B", skips the
                // request and returns "B".
                if(rejectedToken == _token)
                    await GetNewTokenAsync(cancellationToken)
                        .ConfigureAwait(false);
            }

            return _token;
        }

        private async Task GetNewTokenAsync(CancellationToken cancellationToken)
        {
            var success = await Authenticate(cancellationToken)
                .ConfigureAwait(false);

            if (!success)
            {
                _logger.LogError("Failed to Authenticate");
                // Refresh callers get an exception on failure, whereas AttemptAuthenticationAsync
                // reports failure as false.
                throw new AuthenticationException("Failed to Authenticate");
            }
        }

        private async Task<bool> Authenticate(CancellationToken cancellationToken)
        {
            var tokenRequest = new ClientCredentialsTokenRequest
            {
                GrantType = OidcConstants.GrantTypes.ClientCredentials,
                ClientSecret = _clientCredentials.ClientSecret,
                ClientId = _clientCredentials.ClientId,
                Scope = _clientCredentials.Scope
            };

            var tokenResponse = await _client
                .RequestClientCredentialsTokenAsync(tokenRequest, cancellationToken)
                .ConfigureAwait(false);

            // The token is stored before the error check, so a failed response still overwrites
            // the previous token.
            _token = tokenResponse.AccessToken;

            return !tokenResponse.IsError;
        }
    }
}
