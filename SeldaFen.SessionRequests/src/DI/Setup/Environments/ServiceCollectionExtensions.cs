/*
 * Adds the environments client service as a singleton, one shared instance per container, and
 * returns the collection for chaining; a null collection throws ArgumentNullException first.
 */
using SeldaFen.SessionRequests.Clients.Environments;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.SessionRequests.DI.Setup.Environments
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddSessionRequestsClientEnvironmentsDependencies(this IServiceCollection services)
        {
            if (services == null) throw new ArgumentNullException(nameof(services));

            return services.AddSingleton<IEnvironmentsService, EnvironmentsService>();
        }
    }
}
