/*
 * Registers the session-properties client service as a singleton after a null check on the
 * collection, and returns that collection so calls can be chained.
 */
using SeldaFen.SessionRequests.Clients.Requests.Properties;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.SessionRequests.DI.Setup.Requests.Properties
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddSessionRequestsClientSessionPropertiesDependencies(this IServiceCollection services)
        {
            if (services == null) throw new ArgumentNullException(nameof(services));

            return services.AddSingleton<ISessionPropertiesService, SessionPropertiesService>();
        }
    }
}
