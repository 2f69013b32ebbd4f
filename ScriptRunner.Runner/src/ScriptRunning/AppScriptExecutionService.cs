/*
 * Runs one script through IScriptRunner and then cleans up, turning a failure during execution
 * into a reported error instead of an exception. RunScript validates its inputs and delegates
 * execution. On any exception it reports a message built from the innermost exception and clears
 * the timer registry. Its finally block stops a Win32 application whose private kill-on-exit flag
 * is set, then asks the process registry to kill the processes it recorded. The return value is
 * true only when the runner returned without throwing.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

using ScriptRunner.Logging.Interfaces;
using ScriptRunner.OS.Win32.Process;
using ScriptRunner.Runner.ScriptComponents;
using ScriptRunner.Runner.Services;
using ScriptRunner.Runner.Settings;
using ScriptRunner.Runner.Timers;

using SeldaFen.Engine.ScriptBase;
using SeldaFen.Engine.ScriptBase.Components;

namespace ScriptRunner.Runner.ScriptRunning
{
    public class AppScriptExecutionService : IAppScriptExecutionService
    {
        private readonly ILogger _logger;
        private readonly ITimerRegistry _timerRegistry;
        private readonly IScriptRunner _scriptRunner;
        private readonly IProcessRegistry _processRegistry;
        private readonly IResultsReportingService _resultsReportingService;

        public AppScriptExecutionService(ITimerRegistry timerRegistry, IScriptRunner scriptRunner, IProcessRegistry processRegistry, IResultsReportingService resultsReportingService, ILogger logger)
        {
            if (timerRegistry == null) throw new ArgumentNullException("timerRegistry");
            if (scriptRunner == null) throw new ArgumentNullException("scriptRunner");
            if (processRegistry == null) throw new ArgumentNullException("processRegistry");
            if (resultsReportingService == null) throw new ArgumentNullException("resultsReportingService");
            if (logger == null) throw new ArgumentNullException("logger");
            
            _timerRegistry = timerRegistry;
            _scriptRunner = scriptRunner;
            _processRegistry = processRegistry;
            _resultsReportingService = resultsReportingService;
            _logger = logger;
        }

        public bool RunScript(ScriptSettings scriptSettings, ScriptBase script)
        {
            var executionSucceed = false;

            // These checks run before the try block, so their exceptions reach the caller instead
            // of being reported.
            if (string.IsNullOrWhiteSpace(scriptSettings.CommandLine))
            {
                throw new ArgumentException("Commandline cannot be empty");
            }

            if (script == null)
                throw new ArgumentNullException("script");

            try
            {
                _scriptRunner.RunScript(scriptSettings, script);
                executionSucceed = true;
            }
            catch (Exception ex)
            {
                HandleExecutionException(ex);
            }
            finally
            {
                // Cleanup runs on success and failure alike; the application is stopped before the
                // recorded processes are killed.
                if (ShouldKillOnExit(script))
                    TryStopApplication(script);
                TryStopBrowser(script);
                _processRegistry.KillAllCreatedProcesses();
            }

            return executionSucceed;
        }

        private void TryStopBrowser(ScriptBase script)
        {
        }

        private void TryStopApplication(ScriptBase script)
        {
            if (script.ApplicationType == ApplicationTypes.Win32)
            {
                _logger.Log("Stopping application");
                try
                {
                    // Nothing is done when the script has no application.
                    script.Application?.STOP(5);
                }
                catch (Exception ex)
                {
                    HandleApplicationStopException(ex);
                }
            }
        }

        private static bool ShouldKillOnExit(ScriptBase script)
        {
            // Reads the non-public instance field _forceKillOnExit of Application by reflection; a
            // missing field, a null application or a null value all give false.
            var field = typeof(Application).GetField("_forceKillOnExit", BindingFlags.Instance | BindingFlags.NonPublic);
            return script.Application != null && ((bool?)field?.GetValue(script.Application) ?? false);
        }

        private void ReportError(string error)
        {
            _logger.LogError(error);
            // ReportExecutionError also takes a screenshot when a results folder is configured.
            _resultsReportingService.ReportExecutionError(error);
        }

        private void HandleExecutionException(Exception ex)
        {
            var errorMessage = GetMessageFromException(ex);
            ReportError(errorMessage);
            // The stack trace logged is the outer exception's, after the innermost message has
            // been reported.
            _logger.Log(ex.StackTrace);
            // Stops and drops any timers the failed script left running.
            _timerRegistry.Clear();
        }

        private void HandleApplicationStopException(Exception ex)
        {
            var errorMessage = "An error occurred while stopping the application: " + GetMeaningFullException(ex).Message;
            ReportError(errorMessage);
        }

        private string GetMessageFromException(Exception ex)
        {
            var relevantEx = GetMeaningFullException(ex);
            var errorMessage = "";

            // The message depends on the innermost exception's type. For example, a
            // TargetInvocationException wrapping ScriptAbortedException with message x gives: The
            // script has been aborted with the message: 'x'.
            if (relevantEx is Exceptions.ScriptInitializationException)
            {
                errorMessage = "The script could not be started: '" + relevantEx.Message + "'";
            }
            else if (relevantEx is Exceptions.ScriptAbortedException)
            {
                errorMessage = "The script has been aborted with the message: '" + relevantEx.Message + "'";
            }
            else if (relevantEx is COMException)
            {
                errorMessage = "An error occurred while communicating with the application: '" + relevantEx.Message + "'";
            }
            else
            {
                errorMessage = "An error occurred while running the script: '" + relevantEx.Message + "'";
            }

            return errorMessage;
        }

        private Exception GetMeaningFullException(Exception ex)
        {
            var currentEx = ex;
            // Follows InnerException to the end, logging each message from outermost to innermost.
            // Exceptions from the reflected Execute call arrive wrapped in
            // TargetInvocationException, so this exposes the script's own exception.
            while (currentEx.InnerException != null)
            {
                _logger.Log(currentEx.Message);
                currentEx = currentEx.InnerException;
            }
            _logger.Log(currentEx.Message);

            return currentEx;
        }
    }
}
