/*
 * Registers the measurements client as a singleton under both the read-only and the full
 * interface, and each registration yields its own instance.
 */
using SeldaFen.Applications.Clients.Measurements;
using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.Applications.DI.Setup.Measurements
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddApplicationsClientMeasurementsDependencies(this IServiceCollection services)
        {
            return services
                .AddSingleton<IMeasurementsReadOnlyClient, MeasurementsClient>()
                .AddSingleton<IMeasurementsClient, MeasurementsClient>();
        }
    }
}
