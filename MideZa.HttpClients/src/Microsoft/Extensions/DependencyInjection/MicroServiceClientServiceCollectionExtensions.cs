/*
 * Registers the typed microservice HTTP client with dependency injection. It also registers its
 * supporting services (a bearer token handler and a JSON serializer), retry settings taken from a
 * delegate or a configuration section, and two logging handlers. Both AddMicroserviceClient
 * overloads lead into one private helper, which reads the retry settings at once and builds the
 * handler pipeline. That pipeline names HttpClientLogger, BearerTokenHandler and PollyLogger,
 * which the client factory resolves from the container, so AddMicroserviceClientDependencies and
 * AddMicroserviceClientLoggers are needed too. The retry options must be configured before the
 * client is added, because they are read only once.
 */
using System;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Serialization;
using MideZa.Core.Serialization.Newtonsoft.Json;
using MideZa.HttpClients;
using MideZa.HttpClients.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Polly;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class MicroserviceClientServiceCollectionExtensions
    {
        /// <summary>
        /// Adds microservice client depdenedencies needed for registration to <see cref="IServiceCollection"/>
        /// </summary>
        public static IServiceCollection AddMicroserviceClientDependencies(this IServiceCollection services) =>
            services.AddTransient<BearerTokenHandler>()
                    .AddSingleton<ISerializer>(JsonSerializer.Default);

        /// <summary>
        /// Registers the microservice client to the <see cref="IServiceCollection"/>
        /// </summary>
        public static IHttpClientBuilder AddMicroserviceClient(this IServiceCollection services, Action<RetryPolicySettings> settings)
        {
            // Data annotation validation runs when the options value is first read, which the
            // helper does right away, so invalid settings fail during registration.
            services.AddOptions<RetryPolicySettings>()
                    .Configure(settings)
                    .ValidateDataAnnotations();

            return services.AddClientAndTransientHttpErrorPolicy();
        }

        /// <summary>
        /// Registers the microservice client to the <see cref="IServiceCollection"/>
        /// </summary>
        public static IHttpClientBuilder AddMicroserviceClient(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddOptions<RetryPolicySettings>()
                    .Bind(configuration)
                    .ValidateDataAnnotations();

            return services.AddClientAndTransientHttpErrorPolicy();
        }

        public static IServiceCollection AddMicroserviceClientLoggers(this IServiceCollection services, Action<LoggingSettings> settings)
        {
            services.AddOptions<LoggingSettings>()
                    .Configure(settings)
                    .ValidateDataAnnotations();

            // The handlers are transient because the client factory needs a fresh instance for
            // each handler pipeline it builds.
            return services.AddTransient<HttpClientLogger>()
                           .AddTransient<PollyLogger>();
        }

        public static IServiceCollection AddMicroserviceClientLoggers(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddOptions<LoggingSettings>()
                    .Bind(configuration)
                    .ValidateDataAnnotations();

            return services.AddTransient<HttpClientLogger>()
                           .AddTransient<PollyLogger>();
        }

        private static IHttpClientBuilder AddClientAndTransientHttpErrorPolicy(this IServiceCollection services)
        {
            // This temporary provider is built from the registrations made so far and disposed
            // when the method ends. The retry numbers are copied out of it as plain values, so
            // later options changes don't reach the policy.
            using var serviceProvider = services.BuildServiceProvider();
            // Reading Value runs the configure or bind step and the validation for the retry
            // settings.
            var settings = serviceProvider.GetService<IOptions<RetryPolicySettings>>().Value;

            // Handlers are outermost in the order added. HttpClientLogger wraps the token handler
            // and the retry step, and PollyLogger, added last, sits innermost.
            return services.AddHttpClient<IMicroServiceClient, MicroServiceClient>()
                           .AddHttpMessageHandler<HttpClientLogger>()
                           .AddHttpMessageHandler<BearerTokenHandler>()
                           .AddTransientHttpErrorPolicy(settings.MaxRetries,
                                                        settings.DelayInMs,
                                                        settings.RetryJitterInMs,
                                                        settings.ExponentialDelayBase)
                           .AddHttpMessageHandler<PollyLogger>();
        }
    }
}
