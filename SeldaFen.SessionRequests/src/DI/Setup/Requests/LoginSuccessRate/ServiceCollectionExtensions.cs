/*
 * Registers the login success-rate client service as a singleton, so every consumer in the
 * container receives one shared instance; a null collection throws and nothing is registered.
 */
using SeldaFen.SessionRequests.Clients.Requests.LoginSuccessRate;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.SessionRequests.DI.Setup.Requests.LoginSuccessRate
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddSessionRequestsClientSessionRequestLoginSuccessRateDependancies(this IServiceCollection services)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            return services.AddSingleton<ILoginSuccessRateService, LoginSuccessRateService>();
        }
    }
}
