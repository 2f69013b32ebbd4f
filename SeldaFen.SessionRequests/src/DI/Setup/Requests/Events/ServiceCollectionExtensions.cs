/*
 * Registers the session-request events client service as a singleton; a null collection throws
 * ArgumentNullException, and otherwise the same collection comes back for the next chained call.
 */
using SeldaFen.SessionRequests.Clients.Requests.Events;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.SessionRequests.DI.Setup.Requests.Events
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddSessionRequestsClientSessionRequestEventsDependancies(this IServiceCollection services)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            return services.AddSingleton<ISessionRequestEventsService, SessionRequestEventsService>();
        }
    }
}
