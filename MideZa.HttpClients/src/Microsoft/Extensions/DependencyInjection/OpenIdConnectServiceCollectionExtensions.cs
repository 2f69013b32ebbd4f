/*
 * Registers an OpenID Connect token manager built from client credentials, plus a typed
 * OpenIdConnectClient with a retry policy; each can take a delegate or a configuration section.
 * The token manager and its bootstrapper are singletons, so one instance serves the whole
 * container. The client overloads lead into a private helper that reads the nested retry settings
 * at once and, unlike the microservice client, adds no logging or token handlers.
 */
using System;
using MideZa.HttpClients;
using MideZa.HttpClients.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Polly;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class OpenIdConnectServiceCollectionExtensions
    {
        /// <summary>
        /// Adds oidc token manager to the <see cref="IServiceCollection"/>
        /// </summary>
        public static IServiceCollection AddOpenIdConnectTokenManager(this IServiceCollection services, Action<ClientCredentials> credential)
        {
            // The credentials are validated only when the options are first resolved, not during
            // this registration.
            services.AddOptions<ClientCredentials>()
                .Configure(credential)
                .ValidateDataAnnotations();

            // AddSingleton adds a new registration on each call, so calling this twice registers
            // the manager twice and resolution returns the last one.
            return services
                .AddSingleton<ITokenManager, OpenIdConnectTokenManager>()
                .AddSingleton<TokenManagerBootstrapper>();
        }
        /// <summary>
        /// Adds oidc token manager to the <see cref="IServiceCollection"/>
        /// </summary>
        public static IServiceCollection AddOpenIdConnectTokenManager(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddOptions<ClientCredentials>()
                .Bind(configuration)
                .ValidateDataAnnotations();

            return services
                .AddSingleton<ITokenManager, OpenIdConnectTokenManager>()
                .AddSingleton<TokenManagerBootstrapper>();
        }

        public static IHttpClientBuilder AddOpenIdConnectClient(this IServiceCollection services, Action<OpenIdConnectClientSettings> settings)
        {
            // These settings are read and validated within the helper call, so they must be
            // complete before it runs.
            services.AddOptions<OpenIdConnectClientSettings>()
                    .Configure(settings)
                    .ValidateDataAnnotations();

            return services.AddClientAndTransientHttpErrorPolicy();
        }

        public static IHttpClientBuilder AddOpenIdConnectClient(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddOptions<OpenIdConnectClientSettings>()
                    .Bind(configuration)
                    .ValidateDataAnnotations();

            return services.AddClientAndTransientHttpErrorPolicy();
        }

        private static IHttpClientBuilder AddClientAndTransientHttpErrorPolicy(this IServiceCollection services)
        {
            // This temporary provider exists only to read the settings once and is disposed when
            // the method ends, and the retry values are copied out as plain numbers.
            using var serviceProvider = services.BuildServiceProvider();
            // RetryPolicy must be present in the options, since its four values are read right
            // away. For example, MaxRetries, DelayInMs, RetryJitterInMs and ExponentialDelayBase
            // all come from that nested section.
            var settings = serviceProvider.GetService<IOptions<OpenIdConnectClientSettings>>().Value;

            return services.AddHttpClient<IOpenIdConnectClient, OpenIdConnectClient>()
                           .AddTransientHttpErrorPolicy(settings.RetryPolicy.MaxRetries,
                                                        settings.RetryPolicy.DelayInMs,
                                                        settings.RetryPolicy.RetryJitterInMs,
                                                        settings.RetryPolicy.ExponentialDelayBase);
        }
    }
}
