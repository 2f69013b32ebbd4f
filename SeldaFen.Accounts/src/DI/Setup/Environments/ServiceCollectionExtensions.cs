/*
 * Registers the environments client as a singleton behind both its read-only and full interfaces.
 */
using SeldaFen.Accounts.Clients.Environments;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.Accounts.DI.Setup.Environments
{
    internal static class ServiceCollectionExtensions
    {
        internal static IServiceCollection AddAccountsClientEnvironmentsDependencies(this IServiceCollection services)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            // Two separate type mappings yield two EnvironmentsClient instances, one for each
            // interface, rather than one shared object.
            return services
                .AddSingleton<IEnvironmentsReadOnlyClient, EnvironmentsClient>()
                .AddSingleton<IEnvironmentsClient, EnvironmentsClient>();
        }
    }
}
