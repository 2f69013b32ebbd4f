using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Engine.BusinessLogic.Latency;
using Engine.BusinessLogic.Licensing;
using Engine.BusinessLogic.LoginTimes;
using Engine.BusinessLogic.Pause;
using Engine.BusinessLogic.ProgressViewModel;
using Engine.BusinessLogic.Scheduling;
using Engine.BusinessLogic.SessionManagement;
using Engine.BusinessLogic.Time;
using Engine.Resources;
using MideZa.Core.Extensions.Tasks;
using MideZa.HttpClients.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using PrireVik.Engine.DI;

namespace PrireVik.Engine
{
    /// <summary>
    /// The engine's start: reads its settings, registers its services, obtains a token, checks the license and then
    /// runs the session: it finds (or creates, or attaches to) its session, registers it, keeps it alive, reports
    /// login times and latency, runs the scheduled applications and ends the session.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The settings file beside the program.
        /// </summary>
        public const string SettingsFileName = "PrireVik.Engine.json";

        /// <summary>
        /// Main method
        /// </summary>
        /// <param name="args">settings that override the settings file, e.g. <c>--Engine:DesktopModeEnvironment=Lab</c></param>
        /// <returns>0 after the session; 1 when the license is not valid; 2 when the engine fails</returns>
        public static int Main(string[] args)
        {
            using (var loggerFactory = LoggerFactory.Create(logging => logging.AddSimpleConsole(console => console.TimestampFormat = "HH:mm:ss ")))
            {
                var logger = loggerFactory.CreateLogger(typeof(Program).FullName);
                logger.LogInformation(TextResources.Program.SeldaFenEngineVersion());
                logger.LogInformation(TextResources.Program.ReadingConfiguration());

                try
                {
                    using (var services = new ServiceCollection().AddEngineDependencies(ReadConfiguration(args)).BuildServiceProvider())
                    {
                        return Run(services, logger).GetAwaiter().GetResult();
                    }
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, "The engine stops: " + ex.Message);
                    return 2;
                }
            }
        }

        public static IConfiguration ReadConfiguration(string[] args)
        {
            return new ConfigurationBuilder()
                .AddJsonFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SettingsFileName), optional: true)
                .AddCommandLine(args ?? new string[0])
                .Build();
        }

        private static async Task<int> Run(IServiceProvider services, ILogger logger)
        {
            await services.GetRequiredService<TokenManagerBootstrapper>().Bootstrap();

            if (!await services.GetRequiredService<ILicenseChecker>().HasValidLicenseAsync())
            {
                logger.LogError("The PrireVik license is not valid: the engine stops.");
                return 1;
            }

            ShowPauseOnConsole(services, logger);
            await RunSession(services);
            return 0;
        }

        /// <summary>
        /// Everything after the license check, in its order: the server time, the session (desktop mode, a session to
        /// attach to, or the session of this account), its registration, the wait until the server sees it, the
        /// keep-alive, login times and latency in the background, the scheduled applications and the session's end.
        /// </summary>
        public static async Task RunSession(IServiceProvider services)
        {
            var settings = services.GetRequiredService<EngineSettings>();
            var sessionManagement = services.GetRequiredService<ISessionManagement>();
            var logger = services.GetRequiredService<ILoggerFactory>().CreateLogger(typeof(Program).FullName);

            await services.GetRequiredService<IServerTimeSynchronizer>().SynchronizeTimeWithServer();

            if (!string.IsNullOrWhiteSpace(settings.DesktopModeEnvironment))
            {
                sessionManagement.SetDiscoveredSession(await services.GetRequiredService<IDesktopSessionService>().CreateDesktopSession(settings.DesktopModeEnvironment));
            }
            else if (settings.SessionId.HasValue)
            {
                await sessionManagement.AttachToRunningSessionAsync(settings.SessionId.Value);
            }
            else
            {
                sessionManagement.SetDiscoveredSession(await services.GetRequiredService<ISessionDiscoveryService>().DiscoverSession());
            }

            await RegisterSession(services);
            if (!sessionManagement.IsSessionRunning)
            {
                return;
            }

            services.GetRequiredService<ILoginTimesReporter>().ReportLoginTimes(sessionManagement.Session.SessionId)
                .SafeFireAndForget(onException: ex => logger.LogWarning(ex.Message));
            services.GetRequiredService<ILatencyReportingService>().RunLatencyReporting()
                .SafeFireAndForget(onException: ex => logger.LogWarning(ex.Message));

            await services.GetRequiredService<IAppSchedulingService>().RunScheduledApplications();
        }

        /// <summary>
        /// Registers the session as started, waits until the server sees it and starts the keep-alive.
        /// </summary>
        public static async Task RegisterSession(IServiceProvider services)
        {
            var sessionManagement = services.GetRequiredService<ISessionManagement>();

            await sessionManagement.RegisterSessionAsStarted();
            await services.GetRequiredService<ISessionSynchronizationAwaiter>().WaitUntilSessionIsPresent(sessionManagement.Session);

            if (sessionManagement.IsSessionRunning)
            {
                sessionManagement.StartSendingKeepAliveSignal();
            }
        }

        /// <summary>
        /// The console's pause button: while the schedule runs, a line "p" pauses the engine after the running
        /// application, and another resumes it.
        /// </summary>
        private static void ShowPauseOnConsole(IServiceProvider services, ILogger logger)
        {
            var viewModel = services.GetRequiredService<IProgressViewModel>();
            var pauseService = services.GetRequiredService<IPauseService>();
            var sessionManagement = services.GetRequiredService<ISessionManagement>();
            var pauseAvailable = false;

            viewModel.ShowPauseButton = show =>
            {
                pauseAvailable = show;
                if (show)
                {
                    logger.LogInformation("Enter p to pause or resume the engine.");
                }
            };

            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (!pauseAvailable || !line.Trim().Equals("p", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    viewModel.IsPaused = !viewModel.IsPaused;
                    if (viewModel.IsPaused)
                    {
                        pauseService.OnPause(sessionManagement.Session);
                    }
                    else
                    {
                        pauseService.OnResume(sessionManagement.Session);
                    }
                }
            }) { IsBackground = true }.Start();
        }
    }
}
