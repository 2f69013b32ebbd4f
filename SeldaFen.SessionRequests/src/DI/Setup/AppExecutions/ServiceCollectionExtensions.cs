/*
 * Registers the three app-execution client services as singletons, so each container builds one
 * instance of each and shares it with every consumer. A null collection throws before anything is
 * added; otherwise the same collection is returned for chaining.
 */
namespace SeldaFen.SessionRequests.DI.Setup.AppExecutions
{
    using SeldaFen.SessionRequests.Clients.AppExecutions;
    using SeldaFen.SessionRequests.Clients.AppExecutions.Events;
    using SeldaFen.SessionRequests.Clients.AppExecutions.SuccessRate;
    using Microsoft.Extensions.DependencyInjection;
    using System;

    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddSessionRequestsClientAppExecutionsDependancies(this IServiceCollection services)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            return services
                .AddSingleton<IAppExecutionsService, AppExecutionsService>()
                .AddSingleton<IAppExecutionEventsService, AppExecutionEventsService>()
                .AddSingleton<IAppExecutionSuccessRateService, AppExecutionSuccessRateService>();
        }
    }
}
