/*
 * Registers the account requests client as a singleton behind both its read-only and full
 * interfaces.
 */
using SeldaFen.Accounts.Clients.Requests;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.Accounts.DI.Setup.Requests
{
    internal static class ServiceCollectionExtensions
    {
        internal static IServiceCollection AddAccountsClientAccountRequestsDependencies(this IServiceCollection services)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            // Each mapping creates its own singleton, so the read-only and full interfaces get
            // separate AccountRequestsClient instances.
            return services
                .AddSingleton<IAccountRequestsReadOnlyClient, AccountRequestsClient>()
                .AddSingleton<IAccountRequestsClient, AccountRequestsClient>();
        }
    }
}
