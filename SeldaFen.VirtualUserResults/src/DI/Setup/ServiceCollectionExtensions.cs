/*
 * Registers everything the virtual user results clients need in one call. It adds the settings
 * object, built with the configuration key Services:VirtualUserResultsUrl, and then each area's
 * clients through that area's own extension. Every extension returns the same collection, which is
 * what allows the chain. The shown client constructors also take an IMicroServiceClient, which
 * this method does not register.
 */
using SeldaFen.VirtualUserResults.Clients;
using SeldaFen.VirtualUserResults.DI.Setup.Applications;
using SeldaFen.VirtualUserResults.DI.Setup.Environments;
using SeldaFen.VirtualUserResults.DI.Setup.Measurements;
using SeldaFen.VirtualUserResults.DI.Setup.Sessions;
using SeldaFen.VirtualUserResults.DI.Setup.SuccessRates;
using SeldaFen.VirtualUserResults.DI.Setup.TestRuns;

using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.VirtualUserResults.DI.Setup
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddVirtualUserResultsClientDependencies(this IServiceCollection services)
        {
            services
                .AddSingleton<IVirtualUserResultsClientSettings, VirtualUserResultsClientSettings>()
                .AddVirtualUserClientApplicationDependencies()
                .AddVirtualUserClientTestRunsDependencies()
                .AddVirtualUserClientEnvironmentDependencies()
                .AddVirtualUserClientMeasurementDependencies()
                .AddVirtualUserClientSessionDependencies()
                .AddVirtualUserClientSuccessRateDependencies();

            return services;
        }
    }
}
