/*
 * Public entry point that registers every accounts-client dependency in one call. The four
 * area-specific setup methods run in turn, and then the settings class is added as the singleton
 * IAccountsClientSettings that the shown clients read their Host from.
 */
using SeldaFen.Accounts.Clients;
using SeldaFen.Accounts.DI.Setup.Accounts;
using SeldaFen.Accounts.DI.Setup.Environments;
using SeldaFen.Accounts.DI.Setup.Groups;
using SeldaFen.Accounts.DI.Setup.Requests;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.Accounts.DI.Setup
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddAccountsClientDependencies(this IServiceCollection services)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            // Registering the settings last is fine, since clients are only constructed when
            // resolved after the container is built.
            return services
                .AddAccountsClientAccountsDependencies()
                .AddAccountsClientAccountRequestsDependencies()
                .AddAccountsClientEnvironmentsDependencies()
                .AddAccountsClientGroupsDependencies()
                .AddSingleton<IAccountsClientSettings, AccountsClientSettings>();
        }
    }
}
