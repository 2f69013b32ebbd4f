/*
 * Registers the environments client as a singleton, so one EnvironmentsService instance serves
 * every resolution of IEnvironmentsService; the collection is returned for chaining.
 */
using SeldaFen.VirtualUserResults.Clients.Environments;

using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.VirtualUserResults.DI.Setup.Environments
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddVirtualUserClientEnvironmentDependencies(this IServiceCollection services)
        {
            services.AddSingleton<IEnvironmentsService, EnvironmentsService>();

            return services;
        }
    }
}
