/*
 * Adds a bearer token from the token manager to each outgoing request and resends once when the
 * server answers 401 Unauthorized. If the request URI changed during the send, the same token is
 * set again; otherwise the rejected token is exchanged for a new one through the token manager
 * before the next send.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.Client;

namespace MideZa.HttpClients.Authentication
{
    /// <summary>
    /// HttpClient handler that adds tokens to the outgoing API calls. 
    /// </summary>
    public class BearerTokenHandler : DelegatingHandler
    {
        private readonly ITokenManager _tokenManager;
        /// <summary>
        /// The number of extra sends allowed after a 401. With a value of 1, a request goes out at
        /// most twice.
        /// </summary>
        private const int ReauthenticationAttempts = 1;

        /// <inheritdoc />
        public BearerTokenHandler(ITokenManager tokenManager)
        {
            _tokenManager = tokenManager
                ?? throw new ArgumentNullException(nameof(tokenManager));
        }

        /// <inheritdoc />
        protected override async Task<HttpResponseMessage> SendAsync(
            HttpRequestMessage request,
            CancellationToken cancellationToken)
        {
            var token = await _tokenManager
                .GetTokenAsync(cancellationToken)
                .ConfigureAwait(false);

            request.SetBearerToken(token);
            int attempt = 0;

            HttpResponseMessage response;

            do
            {
                // The URI is captured before each send so that a change made during the send, such
                // as a redirect, can be detected below.
                var requestUri = request.RequestUri;

                response = await base
                    .SendAsync(request, cancellationToken)
                    .ConfigureAwait(false);

                if (response.StatusCode != HttpStatusCode.Unauthorized)
                {
                    break;
                }

                // If the request URI changes due to a redirect, then the 
                // token will be lost. We added it manually here again. 
                if (request.RequestUri != requestUri)
                {
                    request.SetBearerToken(token);
                }
                else
                {
                    // An unchanged URI means the token itself was rejected, so the manager is
                    // given the rejected token and asked for a replacement.
                    token = await _tokenManager
                        .RefreshTokenAsync(token, cancellationToken)
                        .ConfigureAwait(false);

                    request.SetBearerToken(token);
                }
            } while (++attempt <= ReauthenticationAttempts);

            // For example, the first send returns 401, the token is refreshed and attempt becomes
            // 1, so the loop sends again. A second 401 refreshes once more and attempt becomes 2.
            // The loop then ends and that 401 response is returned.
            return response;
        }
    }
}
