/*
 * Authenticates once during application bootstrapping through the token manager. A false result is
 * turned into an AuthenticationException, so a failed login surfaces as an exception rather than a
 * silently ignored value.
 */
using System;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using MideZa.Core.Bootstrapping;

namespace MideZa.HttpClients.Authentication
{
    /// <inheritdoc />
    /// <summary>
    /// Authenticates with an OIDC compatible identity provider.
    /// </summary>
    public class TokenManagerBootstrapper : IAsyncBootstrapper
    {
        private readonly ITokenManager _tokenManager;

        /// <inheritdoc />
        public TokenManagerBootstrapper(ITokenManager tokenManager)
        {
            _tokenManager = tokenManager ?? throw new ArgumentNullException(nameof(tokenManager));
        }

        /// <inheritdoc />
        public async Task Bootstrap()
        {
            // Bootstrap takes no cancellation token, so this attempt cannot be cancelled from
            // here.
            var success = await _tokenManager
                .AttemptAuthenticationAsync(CancellationToken.None)
                .ConfigureAwait(false);

            if (!success)
            {
                throw new AuthenticationException("Authentication failed.");                
            }
        }
    }
}
