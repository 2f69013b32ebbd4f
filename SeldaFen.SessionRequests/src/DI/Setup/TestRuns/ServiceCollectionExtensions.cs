/*
 * Registers TestRunClient as the singleton ITestRunClient, so its host and microservice client are
 * captured once per container; a null collection throws before registration.
 */
namespace SeldaFen.SessionRequests.DI.Setup.TestRuns
{
    using SeldaFen.SessionRequests.Clients.TestRuns;
    using Microsoft.Extensions.DependencyInjection;
    using System;

    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddSessionRequestsClientTestRunsDependencies(this IServiceCollection services)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            return services
                .AddSingleton<ITestRunClient, TestRunClient>();
        }
    }
}
