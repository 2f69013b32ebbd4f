/*
 * Single entry point that registers every Applications client group, plus the settings object the
 * clients take in their constructors. The container resolves registrations when a client is first
 * requested, so the settings can be added last. IMicroServiceClient, which the clients also
 * require, is not registered here and must come from the host application.
 */
using SeldaFen.Applications.Clients;
using SeldaFen.Applications.DI.Setup.Applications;
using SeldaFen.Applications.DI.Setup.Licenses;
using SeldaFen.Applications.DI.Setup.Measurements;
using SeldaFen.Applications.DI.Setup.ScriptSources;
using SeldaFen.Applications.DI.Setup.Scripts;
using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.Applications.DI.Setup
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddApplicationsClientDependencies(this IServiceCollection services)
        {
            return services
                .AddApplicationsClientApplicationsDependencies()
                .AddApplicationsClientMeasurementsDependencies()
                .AddApplicationsClientScriptsDependencies()
                .AddApplicationsClientScriptSourcesDependencies()
                .AddApplicationsClientLicensesDependencies()
                .AddSingleton<IApplicationsClientSettings, ApplicationsClientSettings>();
        }
    }
}
