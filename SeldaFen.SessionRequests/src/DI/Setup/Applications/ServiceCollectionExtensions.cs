/*
 * Registers the applications client service as a singleton and returns the same collection for
 * chaining; a null collection throws ArgumentNullException before any registration.
 */
namespace SeldaFen.SessionRequests.DI.Setup.Applications
{
    using SeldaFen.SessionRequests.Clients.Applications;
    using Microsoft.Extensions.DependencyInjection;
    using System;

    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddSessionRequestsClientApplicationsDependencies(this IServiceCollection services)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            return services
                .AddSingleton<IApplicationsService, ApplicationsService>();
        }
    }
}
