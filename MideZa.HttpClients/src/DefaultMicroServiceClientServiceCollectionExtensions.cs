/*
 * Registers the whole microservice client stack in a service collection from one configuration
 * root. Each piece is bound to its own fixed section: the client-credentials token manager and
 * OpenID Connect client, then the client dependencies, the loggers, and the client itself with its
 * retry policy settings.
 */
using MideZa.HttpClients.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace MideZa.HttpClients
{
    public static class DefaultMicroserviceClientServiceCollectionExtensions
    {
        public static IServiceCollection AddDefaultMicroserviceClient(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddOpenIdConnectTokenManager(configuration.GetSection("TokenManager:ClientCredentials"))
                    .AddOpenIdConnectClient(configuration.GetSection("OpenIdConnectClient"));

            services.AddMicroserviceClientDependencies()
                    .AddMicroserviceClientLoggers(configuration.GetSection("MicroserviceClient:Logging"))
                    .AddMicroserviceClient(configuration.GetSection("MicroserviceClient:RetryPolicy"));

            return services;
        }
    }
}
