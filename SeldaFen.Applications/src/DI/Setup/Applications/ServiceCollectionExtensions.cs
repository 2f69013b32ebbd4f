/*
 * Registers the application and application-credential clients as singletons, under both their
 * full and their read-only interfaces.
 */
using SeldaFen.Applications.Clients.ApplicationCredentials;
using SeldaFen.Applications.Clients.Applications;
using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.Applications.DI.Setup.Applications
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddApplicationsClientApplicationsDependencies(this IServiceCollection services)
        {
            // Each interface gets its own singleton registration of the implementation type, so
            // the full and read-only interfaces resolve to two separate instances of the same
            // class.
            return services
                .AddSingleton<IApplicationsClient, ApplicationsClient>()
                .AddSingleton<IApplicationsReadOnlyClient, ApplicationsClient>()
                .AddSingleton<IApplicationCredentialsClient, ApplicationCredentialsClient>()
                .AddSingleton<IApplicationCredentialsReadOnlyClient, ApplicationCredentialsClient>();
        }
    }
}
