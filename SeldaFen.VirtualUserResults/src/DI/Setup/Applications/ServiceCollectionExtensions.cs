/*
 * Registers the applications client as a singleton, so one ApplicationsService instance serves
 * every resolution of IApplicationsService; the collection is returned for chaining.
 */
using SeldaFen.VirtualUserResults.Clients.Applications;

using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.VirtualUserResults.DI.Setup.Applications
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddVirtualUserClientApplicationDependencies(this IServiceCollection services)
        {
            services.AddSingleton<IApplicationsService, ApplicationsService>();

            return services;
        }
    }
}
