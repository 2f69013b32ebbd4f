/*
 * Registers the engine-sessions client service as a singleton shared across the container. A null
 * collection is rejected first, and the collection is returned so further registrations can chain.
 */
using SeldaFen.SessionRequests.Clients.Requests.EngineSessions;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.SessionRequests.DI.Setup.Requests.EngineSessions
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddSessionRequestsClientEngineSessionsDependencies(this IServiceCollection services)
        {
            if (services == null) throw new ArgumentNullException(nameof(services));

            return services.AddSingleton<IEngineSessionsService, EngineSessionsService>();
        }
    }
}
