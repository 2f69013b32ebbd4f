/*
 * Requests client credentials tokens from an OpenID Connect provider. The constructor derives the
 * discovery URL from the configured authority and builds a discovery cache that shares the
 * injected HttpClient and requires HTTPS. When a token request carries no endpoint address, the
 * token endpoint is read from the discovery document and written into the request before the token
 * is requested. Discovery and token failures are logged and thrown as AuthenticationException, so
 * a returned response is never an error response.
 */
using System;
using System.Net.Http;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.Client;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace MideZa.HttpClients.Authentication
{
    public class OpenIdConnectClient : IOpenIdConnectClient
    {
        private readonly HttpClient _httpClient;
        private readonly ILogger<OpenIdConnectClient> _logger;
        private readonly string _discoveryUrl;
        private readonly DiscoveryCache _discoveryCache;

        /// <inheritdoc />
        public OpenIdConnectClient(
            HttpClient httpClient,
            IOptions<OpenIdConnectClientSettings> settings,
            ILogger<OpenIdConnectClient> logger)
        {
            // Settings are checked first, so missing settings throw before the HttpClient or
            // logger are checked.
            if(settings?.Value == null)
                throw new ArgumentNullException(nameof(settings));
            
            _httpClient = httpClient
                ?? throw new ArgumentNullException(nameof(httpClient));

            _logger = logger
                ?? throw new ArgumentNullException(nameof(logger));

            // IdentityModel derives the discovery document address from the authority. That
            // address is used both for logging and by the cache.
            var endpoint = DiscoveryEndpoint
                .ParseUrl(settings.Value.Authority.OriginalString);

            _discoveryUrl = endpoint.Url;

            // DiscoveryCache shares the HttpClient of this API. HTTPS is
            // required by the discovery policy.
            _discoveryCache = new DiscoveryCache(
                _discoveryUrl, 
                () => _httpClient, 
                new DiscoveryPolicy { RequireHttps = true });

            // The client's base address is the authority itself, not the discovery URL.
            _httpClient.BaseAddress = settings.Value.Authority;
        }

        /// <inheritdoc />
        public async Task<TokenResponse> RequestClientCredentialsTokenAsync(
            ClientCredentialsTokenRequest tokenRequest,
            CancellationToken cancellationToken = default)
        {
            using(_logger.BeginScope(nameof(RequestClientCredentialsTokenAsync)))
            {
                // A token endpoint supplied by the caller is used as is. Only a blank or
                // whitespace address triggers discovery.
                if (string.IsNullOrWhiteSpace(tokenRequest.Address))
                {
                    _logger.LogTrace(
                        "Attempting to retrieve discovery information from '{0}'.",
                        _discoveryUrl);

                    var documentResult = await _discoveryCache
                        .GetAsync()
                        .ConfigureAwait(false);

                    if (documentResult.IsError)
                    {
                        var error = string.Format(
                            "Failed to retrieve discovery document using endpoint " +
                            "'{0}': '{1}' (Server replied with {2}).",
                            _discoveryUrl,
                            documentResult.Error,
                            (int)documentResult.HttpStatusCode);

                        // ThrowAuthenticationError always throws, so the assignment below runs
                        // only after a successful discovery.
                        ThrowAuthenticationError(error);
                    }

                    // The caller's request object is changed here, so it carries the discovered
                    // address after the call.
                    tokenRequest.Address = documentResult.TokenEndpoint;
                }

                _logger.LogTrace(
                    "Attempting to request token using client credentials " +
                    "(Url: '{0}', ClientId: '{1}', Scope: '{2}')",
                    tokenRequest.Address,
                    tokenRequest.ClientId,
                    tokenRequest.Scope);

                var response = await _httpClient
                    .RequestClientCredentialsTokenAsync(tokenRequest, cancellationToken)
                    .ConfigureAwait(false);

                // The message combines the endpoint, the error text, the numeric status code and
                // the HTTP reason phrase.
                if (response.IsError)
                {
                    var error = string.Format(
                        "Failed to authenticate using endpoint " +
                        "'{0}': '{1}' (Server replied with {2}: {3}).",
                        tokenRequest.Address,
                        response.Error,
                        (int)response.HttpStatusCode,
                        response.HttpErrorReason);

                    ThrowAuthenticationError(error);
                }

                return response;
            }
        }

        /// <summary>
        /// Logs the message at error level and then throws it, so every failure reaches the log
        /// even if the exception is later caught.
        /// </summary>
        private void ThrowAuthenticationError(string errorMessage)
        {
            _logger.LogError(errorMessage);
            throw new AuthenticationException(errorMessage);
        }
    }
}
