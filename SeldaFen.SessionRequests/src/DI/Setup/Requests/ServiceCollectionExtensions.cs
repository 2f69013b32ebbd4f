/*
 * Registers the three core session-request client services as singletons in one chain, and a null
 * collection throws first. As a singleton, SessionCountService keeps the host and microservice
 * client it receives at construction for the container's lifetime.
 */
namespace SeldaFen.SessionRequests.DI.Setup.Requests
{
    using SeldaFen.SessionRequests.Clients.Requests;
    using SeldaFen.SessionRequests.Clients.Requests.ConnectionRequest;
    using Microsoft.Extensions.DependencyInjection;
    using System;

    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddSessionRequestsClientSessionRequestsDependancies(this IServiceCollection services)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            return services
                .AddSingleton<ISessionRequestsService, SessionRequestsService>()
                .AddSingleton<IConnectionRequestService, ConnectionRequestService>()
                .AddSingleton<ISessionCountService, SessionCountService>();
        }
    }
}
