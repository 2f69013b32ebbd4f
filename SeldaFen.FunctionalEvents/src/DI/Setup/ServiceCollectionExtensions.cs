/*
 * Registers the settings and eight service clients with dependency injection, each as a singleton.
 * Because every client is a singleton, each one, and the one settings object it receives, lives
 * for the container's lifetime. The settings type takes IConfiguration, and the threshold clients
 * also take IMicroServiceClient. Neither is registered here, so the host must register both before
 * any client is resolved. The collection is returned so that calls can be chained.
 */
using SeldaFen.FunctionalEvents.Clients;
using SeldaFen.FunctionalEvents.Clients.Applications;
using SeldaFen.FunctionalEvents.Clients.Environments;
using SeldaFen.FunctionalEvents.Clients.Failures;
using SeldaFen.FunctionalEvents.Clients.FunctionalEvents;
using SeldaFen.FunctionalEvents.Clients.ThresholdEvents;
using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.FunctionalEvents.DI.Setup
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Calling this twice adds duplicate registrations, and resolving a single service then
        /// returns the one registered last.
        /// </summary>
        public static IServiceCollection AddFunctionalEventsClientDependencies(this IServiceCollection services)
        {
            // Client Settings
            services.AddSingleton<IFunctionalEventsClientSettings, FunctionalEventsClientSettings>();

            // service clients
            services.AddSingleton<IAppExecutionFailuresClient, AppExecutionFailuresClient>();
            services.AddSingleton<ILoginFailuresClient, LoginFailuresClient>();
            services.AddSingleton<ILoginTimeThresholdEventClient, LoginTimeThresholdEventClient>();
            services.AddSingleton<IMeasurementThresholdEventClient, MeasurementThresholdEventClient>();
            services.AddSingleton<IApplicationsClient, ApplicationsClient>();
            services.AddSingleton<ILatencyThresholdEventClient, LatencyThresholdEventClient>();
            services.AddSingleton<IFunctionalEventClient, FunctionalEventClient>();
            services.AddSingleton<IEnvironmentsClient, EnvironmentsClient>();
            return services;
        }
    }
}
