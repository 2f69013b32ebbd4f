/*
 * Registers the sessions and session properties clients as singletons, so each interface resolves
 * to one shared instance; the collection is returned for chaining.
 */
using SeldaFen.VirtualUserResults.Clients.Sessions;

using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.VirtualUserResults.DI.Setup.Sessions
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddVirtualUserClientSessionDependencies(this IServiceCollection services)
        {
            services
                .AddSingleton<ISessionsService, SessionsService>()
                .AddSingleton<ISessionPropertiesService, SessionPropertiesService>();

            return services;
        }
    }
}
