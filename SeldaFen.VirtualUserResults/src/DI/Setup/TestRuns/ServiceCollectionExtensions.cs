/*
 * Registers the test run client as a singleton. A null collection throws ArgumentNullException
 * before anything is registered, and the same collection is returned for chaining.
 */
using System;

using SeldaFen.VirtualUserResults.Clients.TestRuns;

using Microsoft.Extensions.DependencyInjection;


namespace SeldaFen.VirtualUserResults.DI.Setup.TestRuns
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddVirtualUserClientTestRunsDependencies(this IServiceCollection services)
        {
            if (services == null) throw new ArgumentNullException(nameof(services));

            services.AddSingleton<IVirtualUserResultsByTestRunClient, VirtualUserResultsByTestRunClient>();
            return services;
        }
    }
}
