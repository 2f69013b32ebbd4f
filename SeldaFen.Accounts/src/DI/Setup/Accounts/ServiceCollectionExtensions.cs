/*
 * Registers the credentials, events, account and ownership clients as singletons, each under its
 * own interface, so one instance of each lives for the container's lifetime. It is internal and
 * reached through the top-level AddAccountsClientDependencies, which also registers the settings.
 */
using SeldaFen.Accounts.Clients.Accounts;
using SeldaFen.Accounts.Clients.Accounts.Credentials;
using SeldaFen.Accounts.Clients.Accounts.Events;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.Accounts.DI.Setup.Accounts
{
    internal static class ServiceCollectionExtensions
    {
        internal static IServiceCollection AddAccountsClientAccountsDependencies(this IServiceCollection services)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            return services
                .AddSingleton<ILoginCredentialsClient, LoginCredentialsClient>()
                .AddSingleton<IAccountEventsClient, AccountEventsClient>()
                .AddSingleton<IAccountsClient, AccountsClient>()
                .AddSingleton<IAccountsOwnershipClient, AccountsOwnershipClient>();
        }
    }
}
