/*
 * Registers the environments client layer in a dependency-injection container, the settings type
 * and the client interfaces with their implementations, all as singletons. Each resolved client is
 * therefore one shared instance for the container's lifetime. The clients take
 * IEnvironmentsClientSettings and IMicroServiceClient in their constructors, as the schedules and
 * test-run clients show. The settings registration here lets them find their host, but
 * IMicroServiceClient and IConfiguration are not added by this method and have to be registered
 * elsewhere for resolution to succeed.
 */
using Microsoft.Extensions.DependencyInjection;

using SeldaFen.Environments.Clients;
using SeldaFen.Environments.Clients.Applications;
using SeldaFen.Environments.Clients.Connectors;
using SeldaFen.Environments.Clients.Environments;
using SeldaFen.Environments.Clients.Licenses;
using SeldaFen.Environments.Clients.Reports.ReportImages;
using SeldaFen.Environments.Clients.Reports.ReportRequests;
using SeldaFen.Environments.Clients.Reports.ReportSchedules;
using SeldaFen.Environments.Clients.Reports.ReportThresholds;
using SeldaFen.Environments.Clients.Schedules;
using SeldaFen.Environments.Clients.Schedules.Actions;
using SeldaFen.Environments.Clients.Schedules.AppTesting;
using SeldaFen.Environments.Clients.Schedules.ScriptConfigurations;
using SeldaFen.Environments.Clients.Schedules.TimeSlots;
using SeldaFen.Environments.Clients.TestRuns;

namespace SeldaFen.Environments.DI.Setup
{
    /// <summary>
    /// A service collection extension for all Environment contained client dependencies.
    /// </summary>
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Returns the collection it was given, so further registrations can be chained after it.
        /// </summary>
        public static IServiceCollection AddEnvironmentsClientDependencies(this IServiceCollection services)
        {
            // With singleton lifetime, the schedules and test-run clients keep the Host value they
            // copy from settings at first resolution.
            return services.AddSingleton<IEnvironmentsClientSettings, EnvironmentsClientSettings>()
                .AddSingleton<IConnectorsClient, ConnectorsClient>()
                .AddSingleton<IThresholdsClient, ThresholdsClient>()
                .AddSingleton<IConnectorParametersClient, ConnectorParametersClient>()
                .AddSingleton<IEnvironmentsClient, EnvironmentsClient>()
                .AddSingleton<IConfigurationClient, ConfigurationClient>()
                .AddSingleton<IConnectionParametersClient, ConnectionParametersClient>()
                .AddSingleton<ISchedulesClient, SchedulesClient>()
                .AddSingleton<IScriptScheduleActionsClient, ScriptScheduleActionsClient>()
                .AddSingleton<IScriptConfigurationsClient, ScriptConfigurationsClient>()
                .AddSingleton<IConnectorsClient, ConnectorsClient>()
                .AddSingleton<IScriptSchedulingReadOnlyClient, ScriptSchedulingReadOnlyClient>()
                .AddSingleton<IApplicationsClient, ApplicationsClient>()
                .AddSingleton<ISessionMetricQueryClient, SessionMetricQueryClient>()
                .AddSingleton<IFailureNotificationsClient, FailureNotificationsClient>()
                .AddSingleton<IEnvironmentPropertiesClient, EnvironmentPropertiesClient>()
                .AddSingleton<IConnectorSettingsClient, ConnectorSettingsClient>()
                .AddSingleton<IActiveTimeSlotsClient, ActiveTimeSlotsClient>()
                .AddSingleton<ILicenseClient, LicenseClient>()
                .AddSingleton<IReportScheduleImageFileClient, ReportScheduleImageFileClient>()
                .AddSingleton<IReportScheduleImageClient, ReportScheduleImageClient>()
                .AddSingleton<IReportRequestsClient, ReportRequestsClient>()
                .AddSingleton<IReportSchedulesClient, ReportSchedulesClient>()
                .AddSingleton<IReportThresholdsClient, ReportThresholdsClient>()
                .AddSingleton<ITestRunsClient, TestRunsClient>()
                .AddSingleton<IAppTestSettingsClient, AppTestSettingsClient>()
                .AddSingleton<IAppTestImagesClient, AppTestImagesClient>();
        }
    }
}
