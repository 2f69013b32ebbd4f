/*
 * Runs a script by finding its Execute method through reflection, invoking it, and turning the
 * outcome into a ScriptResult. If a ScriptAbandonedException appears anywhere in the exception
 * chain, the result is Abandoned and no error is reported. Any other failure takes a screenshot,
 * reports a message built from the innermost exception and clears the timer registry. The finally
 * block then stops the Win32 application when its force-kill flag is set, stops the browser for
 * web scripts, and asks the process registry to kill created processes.
 */
using System;
using System.Reflection;
using Engine.ScriptSandbox.Exceptions;
using Engine.ScriptSandbox.ScriptComponents;
using Engine.ScriptSandbox.Services;
using Engine.ScriptSandbox.Timers;
using SeldaFen.Engine.ScriptBase;
using SeldaFen.Engine.ScriptBase.Components;
using Microsoft.Extensions.Logging;
using ScriptRunner.OS.Win32.Process;

namespace Engine.ScriptSandbox.ScriptRunning
{
    public class ScriptRunner : IScriptRunner
    {
        private readonly ILogger _logger;
        private readonly ITimerRegistry _timerRegistry;
        private readonly IProcessRegistry _processRegistry;
        private readonly IResultsReportingService _resultsReportingService;

        public ScriptRunner(ITimerRegistry timerRegistry, IProcessRegistry processRegistry, IResultsReportingService resultsReportingService, ILogger logger)
        {
            if (timerRegistry == null)
                throw new ArgumentNullException(nameof(timerRegistry));

            if (processRegistry == null)
                throw new ArgumentNullException(nameof(processRegistry));

            if (resultsReportingService == null)
                throw new ArgumentNullException(nameof(resultsReportingService));

            if (logger == null)
                throw new ArgumentNullException(nameof(logger));

            _timerRegistry = timerRegistry;
            _processRegistry = processRegistry;
            _resultsReportingService = resultsReportingService;
            _logger = logger;
        }

        public ScriptResult RunScript(ScriptBase script)
        {
            if (script == null)
                throw new ArgumentNullException(nameof(script));

            try
            {
                // The lookup matches an instance method named Execute, public or not. It is
                // invoked with no arguments, so an Execute that takes parameters fails at Invoke
                // and is handled in the catch as an error.
                var execute = script.GetType().GetMethod("Execute", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (execute == null)
                {
                    throw new ScriptInitializationException("The script entry-point could not be found. Make sure your script has an parameter-less Execute function 'void Execute()'.");
                }
                
                // Reflection wraps exceptions thrown inside Execute, so the catch below walks
                // InnerException chains instead of testing ex directly.
                execute.Invoke(script, null);
                return ScriptResult.Ended;
            }
            catch (Exception ex)
            {
                // The result starts as an error. Only a ScriptAbandonedException found at any
                // depth of the chain changes it.
                var runResult = ScriptResult.EndedWithErrors;

                Exception exceptionCursor = ex;
                while (exceptionCursor != null)
                {
                    if (exceptionCursor is ScriptAbandonedException)
                    {
                        // Abandonment sets the reporting flag and skips the screenshot, error
                        // report and timer clearing below.
                        _resultsReportingService.ScriptAbortInitiated = true;
                        _resultsReportingService.ReportLogMessage("The script has been abandoned, no result will be reported", Microsoft.Extensions.Logging.LogLevel.Warning);
                        runResult = ScriptResult.Abandoned;
                        break;
                    }

                    exceptionCursor = exceptionCursor.InnerException;
                }
                
                if (runResult == ScriptResult.EndedWithErrors)
                {
                    _resultsReportingService.TakeAppFailureScreenshot();
                    HandleExecutionException(ex);
                }

                return runResult;
            }
            finally
            {
                // This cleanup runs after normal end, error and abandonment alike. The application
                // is stopped only when forced, but the browser step and process kill always run.
                if (ShouldKillOnExit(script))
                {
                    TryStopApplication(script);
                }

                TryStopBrowser(script);
                _processRegistry.KillAllCreatedProcesses();
            }
        }

        /// <summary>
        /// Only web scripts stop a browser, and a null Browser is skipped. A stop failure is
        /// reported as an execution error and swallowed, so the process kill after it still runs.
        /// </summary>
        private void TryStopBrowser(ScriptBase script)
        {
            if (script.ApplicationType == ApplicationTypes.Web)
            {
                _logger.LogInformation("Verifying the browser has stopped.");

                try
                {
                    script.Browser?.StopBrowser();
                }
                catch (Exception ex)
                {
                    HandleApplicationStopException(ex);
                }
            }
        }

        /// <summary>
        /// Only Win32 applications are stopped here, and a stop failure is reported and swallowed
        /// in the same way.
        /// </summary>
        private void TryStopApplication(ScriptBase script)
        {
            if (script.ApplicationType == ApplicationTypes.Win32)
            {
                _logger.LogInformation("Verifying the application has stopped.");

                try
                {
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
            // The private _forceKillOnExit field is read by reflection. A null Application, a
            // missing field or a non-bool value each gives null, which becomes false.
            var forceKillOnExit = script.Application == null ? null : typeof(ScriptComponents.Application).GetField("_forceKillOnExit", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(script.Application) as bool?;
            return forceKillOnExit ?? false;
        }

        void ReportError(string error)
        {
            _logger.LogError(error);
            _resultsReportingService.ReportExecutionError(error);
        }

        void HandleExecutionException(Exception ex)
        {
            var error = GetMessageFromException(ex);
            ReportError(error);

            // The stack trace logged is the outer exception's, not that of the innermost exception
            // whose message was reported.
            _logger.LogInformation(ex.StackTrace);

            _timerRegistry.Clear();
        }

        private void HandleApplicationStopException(Exception ex)
        {
            var error = $"An error occurred while stopping the application: {GetMeaningFullException(ex).Message}";
            ReportError(error);
        }

        private string GetMessageFromException(Exception ex)
        {
            // The wording is chosen by the innermost exception's type. For example, a wrapped
            // ScriptAbortedException with message "Stop" gives "The script has been aborted with
            // the message: 'Stop'".
            Exception innerException = GetMeaningFullException(ex);

            var error = "";
            if (innerException is ScriptInitializationException)
            {
                error = $"The script could not be started: '{innerException.Message}'";
            }
            else if (innerException is ScriptAbortedException)
            {
                error = $"The script has been aborted with the message: '{innerException.Message}'";
            }
            else if (innerException is System.Runtime.InteropServices.COMException)
            {
                error = $"An error occurred while communicating with the application: '{innerException.Message}'";
            }
            else
            {
                error = $"An error occurred while running the script: '{innerException.Message}'";
            }

            return error;
        }

        /// <summary>
        /// Each message is logged on the way to the last InnerException, which is returned. With no
        /// inner exception, ex itself is logged and returned.
        /// </summary>
        private Exception GetMeaningFullException(Exception ex)
        {
            Exception innerException = ex;

            while (innerException.InnerException != null)
            {
                _logger.LogInformation(innerException.Message);
                innerException = innerException.InnerException;
            }
            _logger.LogInformation(innerException.Message);

            return innerException;
        }
    }
}
