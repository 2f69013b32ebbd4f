using System;
using Engine.BusinessLogic.Latency;
using Engine.BusinessLogic.Licensing;
using Engine.BusinessLogic.LoginTimes;
using Engine.BusinessLogic.Pause;
using Engine.BusinessLogic.PollingHelper;
using Engine.BusinessLogic.ProgressViewModel;
using Engine.BusinessLogic.Results;
using Engine.BusinessLogic.Scheduling;
using Engine.BusinessLogic.SessionManagement;
using Engine.BusinessLogic.Time;
using Engine.OS.Win32.EventReader;
using Engine.OS.Win32.FileSystemWrapper;
using Engine.OS.Win32.Latency;
using Engine.OS.Win32.LoginTimes;
using Engine.OS.Win32.Management;
using Engine.OS.Win32.Process;
using Engine.OS.Win32.RegistryReader;
using Engine.OS.Win32.WindowsSession;
using Engine.OS.Win32.WMI;
using Engine.ScriptRunner.Execution;
using Engine.ScriptRunner.ScriptsProvider;
using MideZa.Core.Time;
using MideZa.HttpClients;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SeldaFen.Accounts.DI.Setup;
using SeldaFen.Applications.DI.Setup;
using SeldaFen.ContentDelivery.DI.Setup;
using SeldaFen.Environments.DI.Setup;
using SeldaFen.FunctionalEvents.DI.Setup;
using SeldaFen.LoadTests.Client;
using SeldaFen.SessionMetrics.DI.Setup;
using SeldaFen.SessionRequests.DI.Setup;
using SeldaFen.SystemConfiguration.DI.Setup;
using SeldaFen.TechnicalEvents.DI.Setup;
using SeldaFen.VirtualUserResults.DI.Setup;
using WindowsHost;
using IResultsReportingService = Engine.ScriptSandbox.Services.IResultsReportingService;

namespace PrireVik.Engine.DI
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers what the engine's classes take: the service clients, the engine's business logic (002), its
        /// Windows layer (003; on a machine that isn't Windows the stand-in <c>stubs/WindowsHost</c> over the
        /// settings' host data file) and its script runner (005), each as one instance.
        /// </summary>
        public static IServiceCollection AddEngineDependencies(this IServiceCollection services, IConfiguration configuration)
        {
            var settings = EngineSettings.Read(configuration);

            services
                .AddSingleton(configuration)
                .AddSingleton(settings)
                .AddLogging(logging => logging.AddConfiguration(configuration.GetSection("Logging")).AddSimpleConsole(console => console.TimestampFormat = "HH:mm:ss "))
                .AddDefaultMicroserviceClient(configuration)
                .AddAccountsClientDependencies()
                .AddApplicationsClientDependencies()
                .AddContentDeliveryClientDependencies()
                .AddEnvironmentsClientDependencies()
                .AddFunctionalEventsClientDependencies()
                .AddSessionMetricsClientDependencies()
                .AddSessionRequestsClientDependencies()
                .AddSystemConfigurationClientDependencies()
                .AddTechnicalEventsClientDependencies()
                .AddVirtualUserResultsClientDependencies()
                .AddLoadTestClient(configuration);

            services
                .AddSingleton<IServerTimeSynchronizer, ServerTimeSynchronizer>()
                .AddSingleton<IServerTimeService, ServerTimeService>()
                .AddSingleton<ITimeService>(provider => provider.GetRequiredService<IServerTimeService>())
                .AddSingleton<ILicenseChecker, LicenseChecker>()
                .AddSingleton<IPollingHelper, PollingHelper>()
                .AddSingleton<IProgressViewModel, ProgressViewModel>()
                .AddSingleton<IPauseService, PauseService>()
                .AddSingleton<IWindowsSessionToSessionPropertiesMapper, WindowsSessionToSessionPropertiesMapper>()
                .AddSingleton<IDiscoveredSessionFactory, DiscoveredSessionFactory>()
                .AddSingleton<ISessionManagement, SessionManagement>()
                .AddSingleton<ISessionDiscoveryService, SessionDiscoveryService>()
                .AddSingleton<IDesktopSessionService, DesktopSessionService>()
                .AddSingleton<ISessionSynchronizationAwaiter, SessionSynchronizationAwaiter>()
                .AddSingleton<IFunctionalEventReportingService, FunctionalEventReportingService>()
                .AddSingleton<IMeasurementReportingService, MeasurementReportingService>()
                .AddSingleton<IContentDelivery, ContentDelivery>()
                .AddSingleton<ResultsReportingService>()
                .AddSingleton<IServerResultsReportingService>(provider => provider.GetRequiredService<ResultsReportingService>())
                .AddSingleton<IResultsReportingService>(provider => provider.GetRequiredService<ResultsReportingService>())
                .AddSingleton<ILoginTimesReporter, LoginTimesReporter>()
                .AddSingleton<ILatencyReportingService, LatencyReportingService>()
                .AddSingleton<IAppSchedulingService, AppSchedulingService>();

            services
                .AddSingleton<IFileSystemWrapper, FileSystemWrapper>()
                .AddSingleton<IProcessFactory, ProcessFactory>()
                .AddSingleton<IProcessReader, ProcessReader>()
                .AddSingleton<IWindowsRegistryReader, WindowsRegistryReader>()
                .AddSingleton<ILoginTimesReader, LoginTimesReader>()
                .AddSingleton<ILatencyMeasuringServiceFactory, LatencyMeasuringServiceFactory>();

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                services
                    .AddSingleton<IWindowsSession, WindowsSession>()
                    .AddSingleton<IManagementObjectSearcherWrapperFactory, ManagementObjectSearcherWrapperFactory>()
                    .AddSingleton<IWmiQueryServiceFactory, WmiQueryServiceFactory>()
                    .AddSingleton<IWindowsEventReader, WindowsEventReader>();
            }
            else
            {
                services.AddWindowsHostStandIn(settings.HostDataFile);
            }

            services
                .AddSingleton<ISeleniumDriverProvider, SeleniumDriverProvider>()
                .AddSingleton<IScriptCompiler, ScriptCompiler>()
                .AddSingleton<IScriptSandboxRunner, ScriptSandboxRunner>();

            if (settings.CompileScripts)
            {
                services.AddSingleton<IScriptsProvider, ScriptsProviderWithCompilation>();
            }
            else
            {
                services.AddSingleton<IScriptsProvider, ScriptsProvider>();
            }

            return services;
        }
    }
}
