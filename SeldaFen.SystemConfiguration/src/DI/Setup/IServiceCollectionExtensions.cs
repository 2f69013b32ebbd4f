/*
 * Registers every client of the system configuration library in a Microsoft dependency injection
 * container, each with singleton lifetime. The public entry point chains eleven area-specific
 * extension methods and then adds the log client and the client settings directly. Each area
 * method lives in its own child namespace, in a class that reuses the name
 * ServiceCollectionExtensions. Every method returns the collection it received, so calls can be
 * chained. Only the entry point and the license method are public, so outside callers can add the
 * license clients alone but cannot pick the other areas one by one.
 */
using Microsoft.Extensions.DependencyInjection;

using SeldaFen.SystemConfiguration.Clients;
using SeldaFen.SystemConfiguration.Clients.Eula;
using SeldaFen.SystemConfiguration.Clients.Logs;
using SeldaFen.SystemConfiguration.Clients.Database;
using SeldaFen.SystemConfiguration.Clients.Container;
using SeldaFen.SystemConfiguration.Clients.Email;
using SeldaFen.SystemConfiguration.Clients.Email.Test;
using SeldaFen.SystemConfiguration.Clients.GenericSettings.LastReleaseNoteDisplayed;
using SeldaFen.SystemConfiguration.Clients.Licenses;
using SeldaFen.SystemConfiguration.Clients.Licenses.Events;
using SeldaFen.SystemConfiguration.Clients.Notification;
using SeldaFen.SystemConfiguration.Clients.SystemConfiguration;
using SeldaFen.SystemConfiguration.Clients.SystemStatus;
using SeldaFen.SystemConfiguration.Clients.Time;
using SeldaFen.SystemConfiguration.DataRetention;
using SeldaFen.SystemConfiguration.DI.Setup.Container;
using SeldaFen.SystemConfiguration.DI.Setup.Database;
using SeldaFen.SystemConfiguration.DI.Setup.Email;
using SeldaFen.SystemConfiguration.DI.Setup.Email.Test;
using SeldaFen.SystemConfiguration.DI.Setup.Eula;
using SeldaFen.SystemConfiguration.DI.Setup.GenericSettings;
using SeldaFen.SystemConfiguration.DI.Setup.Licenses;
using SeldaFen.SystemConfiguration.DI.Setup.Notification;
using SeldaFen.SystemConfiguration.DI.Setup.SystemConfiguration;
using SeldaFen.SystemConfiguration.DI.Setup.SystemStatus;
using SeldaFen.SystemConfiguration.DI.Setup.Time;

namespace SeldaFen.SystemConfiguration.DI.Setup
{
    /// <summary>
    /// Entry-point class; the using directives at the top bring the same-named classes of the child
    /// namespaces below into scope, which is how their extension methods are reachable here.
    /// </summary>
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Call once during startup, before the service provider is built; calling it again appends
        /// duplicate descriptors, and resolving a single service then returns the last one
        /// registered.
        /// </summary>
        public static IServiceCollection AddSystemConfigurationClientDependencies(this IServiceCollection services)
        {
            // Every registration in this chain is a singleton, so each interface gets one instance
            // per service provider, shared by all consumers for the provider's lifetime; the order
            // of steps would only matter if two steps registered the same interface, and as
            // written none does.
            return services.AddSystemConfigurationClientEmailSettingsDependencies()
                .AddSystemConfigurationClientTestEmailDependencies()
                .AddSystemConfigurationClientEulaSettingsDependencies()
                .AddSystemConfigurationClientSystemConfigurationDependencies()
                .AddSystemConfigurationClientGenericSettingsDependencies()
                .AddSystemConfigurationClientServerTimeDependencies()
                .AddSystemConfigurationClientDatabaseConfigurationDependencies()
                .AddSystemConfigurationClientSystemStatusDependencies()
                .AddSystemConfigurationClientNotificationSettingsDependencies()
                .AddSystemConfigurationClientContainerStatusDependencies()
                .AddSystemConfigurationClientLicenseDependencies()
                .AddSingleton<ISystemLogClient, SystemLogClient>()
                .AddSingleton<ISystemConfigurationClientSettings, SystemConfigurationClientSettings>();
        }
    }

    namespace Time
    {
        internal static class ServiceCollectionExtensions
        {
            internal static IServiceCollection AddSystemConfigurationClientServerTimeDependencies(this IServiceCollection services)
            {
                // Server time client, the only registration in the time area.
                return services.AddSingleton<IServerTimeClient, ServerTimeClient>();
            }
        }
    }

    namespace SystemStatus
    {
        internal static class ServiceCollectionExtensions
        {
            internal static IServiceCollection AddSystemConfigurationClientSystemStatusDependencies(this IServiceCollection services)
            {
                // The database status client is registered in the system status area, not in the
                // database area below.
                return services.AddSingleton<IDatabaseStatusClient, DatabaseStatusClient>();
            }
        }
    }
    
    namespace SystemConfiguration
    {
        internal static class ServiceCollectionExtensions
        {
            internal static IServiceCollection AddSystemConfigurationClientSystemConfigurationDependencies(this IServiceCollection services)
            {
                return services.AddSingleton<ISystemConfigurationClient, SystemConfigurationClient>();
            }
        }
    }

    namespace Notification
    {
        internal static class ServiceCollectionExtensions
        {
            internal static IServiceCollection AddSystemConfigurationClientNotificationSettingsDependencies(this IServiceCollection services)
            {
                return services.AddSingleton<INotificationSettingsClient, NotificationSettingsClient>();
            }
        }
    }

    namespace Licenses
    {
        public static class ServiceCollectionExtensions
        {
            public static IServiceCollection AddSystemConfigurationClientLicenseDependencies(this IServiceCollection services)
            {
                // Only this area method checks for null, as it is public and can be called without
                // the entry point; the exception names the services parameter.
                if (services == null)
                {
                    throw new System.ArgumentNullException(nameof(services));
                }

                // Registers the license event client and the license client as two independent
                // singletons.
                return services.AddSingleton<ILicenseEventClient, LicenseEventClient>()
                    .AddSingleton<ILicenseClient, LicenseClient>();
            }
        }
    }

    namespace GenericSettings
    {
        internal static class ServiceCollectionExtensions
        {
            internal static IServiceCollection AddSystemConfigurationClientGenericSettingsDependencies(this IServiceCollection services)
            {
                // The data retention client is registered with the generic settings rather than in
                // an area of its own.
                return services.AddSingleton<ILastReleaseNoteDisplayedClient, LastReleaseNoteDisplayedClient>()
                    .AddSingleton<IDataRetentionClient, DataRetentionClient>();
            }
        }
    }

    namespace Eula
    {
        internal static class ServiceCollectionExtensions
        {
            internal static IServiceCollection AddSystemConfigurationClientEulaSettingsDependencies(this IServiceCollection services)
            {
                // The same class is registered under two interfaces in two separate calls, so the
                // container creates two distinct singleton instances, one per interface; in-memory
                // state held by one is not seen through the other.
                return services.AddSingleton<IEulaSettingsClient, EulaSettingsClient>()
                    .AddSingleton<IEulaSettingsReadOnlyClient, EulaSettingsClient>();
            }
        }
    }

    namespace Email
    {
        internal static class ServiceCollectionExtensions
        {
            internal static IServiceCollection AddSystemConfigurationClientEmailSettingsDependencies(this IServiceCollection services)
            {
                // As with the EULA clients, the full and read-only email settings interfaces
                // resolve to two separate EmailSettingsClient instances.
                return services.AddSingleton<IEmailSettingsClient, EmailSettingsClient>()
                    .AddSingleton<IEmailSettingsReadOnlyClient, EmailSettingsClient>();
            }
        }
    }

    namespace Email.Test
    {
        internal static class ServiceCollectionExtensions
        {
            internal static IServiceCollection AddSystemConfigurationClientTestEmailDependencies(this IServiceCollection services)
            {
                // The request client stands alone, while the response and read-only response
                // interfaces resolve to two separate TestEmailResponseClient instances.
                return services.AddSingleton<ITestEmailRequestClient, TestEmailRequestClient>()
                    .AddSingleton<ITestEmailResponseClient, TestEmailResponseClient>()
                    .AddSingleton<ITestEmailResponseReadOnlyClient, TestEmailResponseClient>();
            }
        }
    }

    namespace Database
    {
        internal static class ServiceCollectionExtensions
        {
            internal static IServiceCollection AddSystemConfigurationClientDatabaseConfigurationDependencies(this IServiceCollection services)
            {
                // Database configuration client, registered separately from the database status
                // client.
                return services.AddSingleton<IDatabaseConfigurationClient, DatabaseConfigurationClient>();
            }
        }
    }

    namespace Container
    {
        internal static class ServiceCollectionExtensions
        {
            internal static IServiceCollection AddSystemConfigurationClientContainerStatusDependencies(this IServiceCollection services)
            {
                // Container status client, the only registration in the container area.
                return services.AddSingleton<IContainerStatusClient, ContainerStatusClient>();
            }
        }
    }
}
