using Engine.Resources;
using Engine.ScriptRunner.ScriptsProvider;
using Engine.ScriptRunner.Settings;
using Engine.ScriptSandbox;
using Engine.ScriptSandbox.ScriptRunning;
using SeldaFen.Automation.Win32.Web;
using SeldaFen.Engine.ScriptBase.Components;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Process = System.Diagnostics.Process;

namespace Engine.ScriptRunner.Execution
{
    /// <summary>
    /// Runs one script in a fresh AppDomain on its own thread and polls until it finishes or
    /// becomes unresponsive. It then unloads the domain and reports the end of the run.
    /// </summary>
    public class ScriptSandboxRunner : IScriptSandboxRunner
    {
        private readonly IScriptsProvider _scriptProvider;
        private readonly IServerResultsReportingService _resultsReportingService;
        private readonly ILogger _logger;

        private ScriptResult _scriptResult;
        private readonly object _scriptRunLock = new object();

        public ScriptSandboxRunner(IScriptsProvider scriptProvider,
            IServerResultsReportingService resultsReportingService,
            ILogger<ScriptSandboxRunner> logger)
        {
            _scriptProvider = scriptProvider ?? throw new ArgumentNullException(nameof(scriptProvider));
            _resultsReportingService = resultsReportingService ?? throw new ArgumentNullException(nameof(resultsReportingService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Any exception from setup or the sandbox run is reported and returned as EndedWithErrors, never
        /// rethrown.
        /// </summary>
        public async Task<ScriptResult> RunScript(Guid appId, Guid environmentId, Guid accountId, DateTime? endTime,
            Dictionary<string, string> environmentProperties)
        {
            try
            {
                _resultsReportingService.BeforeScriptStart(endTime);

                var scriptData = await _scriptProvider.GetScript(appId, environmentId, accountId);
                // This writes to the cached instance, replacing the end time left by any earlier
                // run of the same application.
                scriptData.EndTime = endTime;

                // Parameter ids must be unique, because a duplicate ScriptParameterId makes
                // ToDictionary throw, which ends as EndedWithErrors. GetBrowserType is evaluated before the
                // settings exist, so an unknown type fails here too.
                var settings = new ScriptSettings(GetApplicationType(scriptData.Application.ApplicationType), scriptData.Application.CommandLine,
                    scriptData.Application.WorkingDirectory, 
                    scriptData.ParameterValues.ToDictionary(pv => pv.ScriptParameterId.Trim().ToLower(), pv => pv.Value), 
                    GetBrowserType(scriptData.Application.ApplicationType));

                // Forces full collections before and after the run. The returned working set is
                // discarded.
                GetMemoryUsage();

                var scriptResult = await RunAndGuardScriptSandbox(scriptData, settings);

                GetMemoryUsage();
                return scriptResult;
            }
            catch (Exception ex)
            {
                // AfterScriptEnd is awaited on this path too, so the run is closed on the server
                // even when setup failed.
                _resultsReportingService.TakeAppFailureScreenshot();
                _resultsReportingService.ReportExecutionError(ex.Message);
                await _resultsReportingService.AfterScriptEnd();

                return ScriptResult.EndedWithErrors;
            }
        }

        private async Task<ScriptResult> RunAndGuardScriptSandbox(ScriptData scriptData, ScriptSettings settings)
        {
            // Scripting only needs to access libraries "above" it in the application
            // tree (so the Engine.ScriptRunner) and the folder in which the assembly currently
            // being run resides and in any subfolders of this folder.
            // We run the sandbox with the private bin path set to the ScriptRunner folder
            var setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                PrivateBinPath = Uri.UnescapeDataString(new Uri(AppDomain.CurrentDomain.BaseDirectory).MakeRelativeUri(new Uri(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar)).ToString()),
                DisallowBindingRedirects = false,
                DisallowCodeDownload = false,
                ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile
            };

            // Create a new AppDomain to run the sandbox in
            var sandboxDomain = AppDomain.CreateDomain("AD #2", null, setup);

            // Create an instance of the sandbox inside the AppDomain we have just created,
            // effectively loading the sandbox assembly, forcing all of its supporting assemblies to be loaded too
            sandboxDomain.Load(typeof(Sandbox).Assembly.FullName);
            // Unwrap yields a proxy to a Sandbox living in the new domain. Calls on it execute
            // there.
            var sandbox = (Sandbox)System.Activator.CreateInstance(sandboxDomain, typeof(Sandbox).Assembly.FullName,
                    typeof(Sandbox).FullName ?? "Engine.ScriptSandbox.Sandbox", 
                    false, BindingFlags.Instance | BindingFlags.Public, null
                    , null, null, null)
                .Unwrap();

            // Because of this, the sandbox code can access all the Selenium Automation code and
            // other components, but the script code can only access sandbox and engine methods
            //
            // This is done to protect the user environment and also mitigate any chance of memory leak
            // since Selenium driver needs to be closed in the ScriptSandbox app domain.

            _scriptResult = ScriptResult.Undefined;
            // The script gets its own thread so the poll loop below can abort it without blocking
            // this method.
            var sandboxThread = new System.Threading.Thread(() => RunScriptSandbox(sandbox, scriptData, settings));
            _resultsReportingService.ReportLogMessage("Starting script", LogLevel.Information);

            sandboxThread.Start();

            while (true)
            {
                lock (_scriptRunLock)
                {
                    // Stops once the sandbox thread has stored a result or has already ended.
                    if (_scriptResult != ScriptResult.Undefined || !sandboxThread.IsAlive)
                    {
                        break;
                    }
                }

                // Abort is requested again on every 2-second poll while the flag stays set, until
                // the thread has ended.
                if (_resultsReportingService.ScriptIsUnResponsive)
                {
                    _logger.LogError("The script has become unresponsive. We will cancel it");
                    // Raises ThreadAbortException inside the sandbox thread, which
                    // RunScriptSandbox catches.
                    sandboxThread.Abort();
                }

                Thread.Sleep(TimeSpan.FromSeconds(2));
            }

            // Covers a thread that was aborted before storing a result.
            lock (_scriptRunLock)
            {
                if (_scriptResult == ScriptResult.Undefined)
                {
                    _scriptResult = ScriptResult.Abandoned;
                }
            }

            // Runs only after the thread has finished. Unloading releases the script assembly and
            // anything the script loaded into that domain.
            AppDomain.Unload(sandboxDomain);

            // The end of the run is reported only after the domain is gone.
            await _resultsReportingService.AfterScriptEnd();

            lock (_scriptRunLock)
            {
                return _scriptResult;
            }
        }

        /// <summary>
        /// Runs two collections around WaitForPendingFinalizers so objects released by finalizers
        /// are collected as well.
        /// </summary>
        private long GetMemoryUsage()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            Process currentProcess = Process.GetCurrentProcess();
            currentProcess.Refresh();

            return currentProcess.WorkingSet64;
        }

        private void RunScriptSandbox(Sandbox sandbox, ScriptData scriptData, ScriptSettings settings)
        {
            ScriptResult scriptResult;

            try
            {
                scriptResult = sandbox.RunScript(scriptData.ScriptAssemblyBytes, settings, _resultsReportingService);
            }
            catch (ThreadAbortException)
            {
                _resultsReportingService.TakeAppFailureScreenshot();
                _logger.LogWarning("The script's thread has been cancelled by the Engine because it has become unresponsive");
                // No ResetAbort is called, so the runtime rethrows the abort after this block and
                // the store below is skipped. The poll loop then sees the thread ended and records
                // Abandoned.
                scriptResult = ScriptResult.Abandoned;
            }
            catch (Exception ex)
            {
                // Any other sandbox failure also counts as Abandoned, not EndedWithErrors.
                _resultsReportingService.TakeAppFailureScreenshot();
                _logger.LogWarning("An internal error occurred while running the script sandbox: " + ex.Message);
                scriptResult = ScriptResult.Abandoned;
            }

            // Published under the same lock the poll loop reads.
            lock (_scriptRunLock)
            {
                _scriptResult = scriptResult;
            }
        }

        /// <summary>
        /// Every non-emulator type maps to Browser, including types GetBrowserType rejects.
        /// </summary>
        private SeldaFen.Engine.ScriptBase.Components.ApplicationTypes GetApplicationType(SeldaFen.Applications.Applications.ApplicationTypes applicationType)
        {
            switch (applicationType)
            {
                case SeldaFen.Applications.Applications.ApplicationTypes.Windows:
                    return ApplicationTypes.Emulator;

                default:
                    return ApplicationTypes.Browser;
            }
        }

        /// <summary>
        /// Unknown types abandon execution, and RunScript turns that into EndedWithErrors.
        /// </summary>
        private BrowserTypes? GetBrowserType(SeldaFen.Applications.Applications.ApplicationTypes applicationType)
        {
            switch (applicationType)
            {
                case SeldaFen.Applications.Applications.ApplicationTypes.Windows:
                    return null;

                case SeldaFen.Applications.Applications.ApplicationTypes.Chrome:
                    return BrowserTypes.Chrome;

                case SeldaFen.Applications.Applications.ApplicationTypes.Firefox:
                    return BrowserTypes.Firefox;

                case SeldaFen.Applications.Applications.ApplicationTypes.InternetExplorer:
                    return BrowserTypes.IE;

                default:
                    throw new Exceptions.AppExecutionAbandonedException(string.Format("Unknown application type {0}", applicationType));
            }
        }
    }
}
