/*
 * Registers the group client and the group members client as singletons, the latter behind both
 * its read-only and full interfaces.
 */
using SeldaFen.Accounts.Clients.Groups;
using SeldaFen.Accounts.Clients.Groups.Members;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.Accounts.DI.Setup.Groups
{
    internal static class ServiceCollectionExtensions
    {
        internal static IServiceCollection AddAccountsClientGroupsDependencies(this IServiceCollection services)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            // Because each line maps a type on its own, the two member interfaces resolve to two
            // distinct AccountGroupMembersClient instances.
            return services
                .AddSingleton<IAccountGroupsClient, AccountGroupsClient>()
                .AddSingleton<IAccountGroupMembersReadOnlyClient, AccountGroupMembersClient>()
                .AddSingleton<IAccountGroupMembersClient, AccountGroupMembersClient>();
        }
    }
}
