/*
 * Registers the success rate client as a singleton, so one AppPerformanceSuccessRateService
 * instance serves every resolution; the collection is returned for chaining.
 */
using SeldaFen.VirtualUserResults.Clients.SuccessRates;

using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.VirtualUserResults.DI.Setup.SuccessRates
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddVirtualUserClientSuccessRateDependencies(this IServiceCollection services)
        {
            services.AddSingleton<IAppPerformanceSuccessRateService, AppPerformanceSuccessRateService>();

            return services;
        }
    }
}
