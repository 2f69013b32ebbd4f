/*
 * Registers both measurement clients as singletons, so each keeps one instance with the host
 * captured at construction. The same collection is returned so callers can chain further
 * registrations.
 */
using SeldaFen.VirtualUserResults.Clients.Measurements;

using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.VirtualUserResults.DI.Setup.Measurements
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddVirtualUserClientMeasurementDependencies(this IServiceCollection services)
        {
            services
                .AddSingleton<IMeasurementsService, MeasurementsService>()
                .AddSingleton<IMeasurementsByAppExecutionService, MeasurementsByAppExecutionService>();

            return services;
        }
    }
}
