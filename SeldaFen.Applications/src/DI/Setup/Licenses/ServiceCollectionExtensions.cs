/*
 * Registers the license client as a singleton; unlike the other client groups shown, it has no
 * read-only interface registration.
 */
using SeldaFen.Applications.Clients.Licenses;
using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.Applications.DI.Setup.Licenses
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddApplicationsClientLicensesDependencies(this IServiceCollection services)
        {
            return services
                .AddSingleton<ILicenseClient, LicenseClient>();
        }
    }
}
