/*
 * Runs one compiled script and maps every outcome to a ScriptResult plus calls on the results
 * reporting service. RunScript builds a fresh service provider around the caller's reporting
 * service, then loads the script, applies the settings and hands the script to the runner.
 * Failures before the run become Abandoned. During the run, a ScriptInitializationException or a
 * ScriptAbandonedException anywhere in the inner-exception chain becomes Abandoned, and any other
 * exception becomes EndedWithErrors.
 */
using System;
using Engine.ScriptSandbox.DI;
using Engine.ScriptSandbox.Exceptions;
using Engine.ScriptSandbox.ScriptRunning;
using Engine.ScriptSandbox.Services;
using Engine.ScriptSandbox.Settings;
using Microsoft.Extensions.DependencyInjection;
using ScriptResult = Engine.ScriptSandbox.ScriptRunning.ScriptResult;

namespace Engine.ScriptSandbox
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets callers in another application domain use this object
    /// through a proxy rather than a copy.
    /// </summary>
    public class Sandbox : MarshalByRefObject
    {
        public ScriptResult RunScript(byte[] assemblyBytes, IScriptSettings settings, IResultsReportingService resultsReportingService)
        {
            var serviceCollection = SetupDependencyInjection(resultsReportingService);

            SeldaFen.Engine.ScriptBase.ScriptBase script;
            try
            {
                // Load Script
                var scriptLoader = GetScriptLoader(serviceCollection);
                script = scriptLoader.LoadScript(assemblyBytes);

                // Setup
                var scriptSetup = serviceCollection.GetService<IScriptSetupService>();
                scriptSetup.SetupScript(settings, script);
            }
            catch (Exception ex)
            {
                // Any exception from loading or setup lands here, including a
                // ScriptInitializationException thrown during setup, and is reported as a load
                // failure with no screenshot.
                resultsReportingService.ReportScriptAbandoned($"The Engine could not load the script: {ex.Message}");
                return ScriptResult.Abandoned;
            }

            try
            {
                // Run script
                var runner = serviceCollection.GetService<IScriptRunner>();
                return runner.RunScript(script);
            }
            catch (ScriptInitializationException ex)
            {
                resultsReportingService.TakeAppFailureScreenshot();
                resultsReportingService.ReportScriptAbandoned($"The script could not be started: {ex.Message}");
                return ScriptResult.Abandoned;
            }
            catch (Exception ex)
            {
                var runResult = ScriptResult.EndedWithErrors;
                Exception exceptionCursor = ex;
                // Walks from the outer exception through each InnerException, so a
                // ScriptAbandonedException wrapped at any depth counts as an abandonment rather
                // than an error.
                while (exceptionCursor != null)
                {
                    if (exceptionCursor is ScriptAbandonedException)
                    {
                        resultsReportingService.ScriptAbortInitiated = true;
                        resultsReportingService.ReportLogMessage("The script has been abandoned, no result will be reported", Microsoft.Extensions.Logging.LogLevel.Warning);
                        runResult = ScriptResult.Abandoned;
                        break;
                    }

                    exceptionCursor = exceptionCursor.InnerException;
                }

                if (runResult == ScriptResult.EndedWithErrors)
                {
                    resultsReportingService.TakeAppFailureScreenshot();
                    // The cursor is non-null only after a break, and that path returns Abandoned,
                    // so here it is null and the outer exception's message is used.
                    var message = exceptionCursor?.Message ?? ex.Message;
                    resultsReportingService.ReportExecutionError($"An error occurred while running the script: {message}");
                }

                return runResult;
            }
        }

        protected virtual IScriptLoader GetScriptLoader(ServiceProvider services) => services.GetService<IScriptLoader>();

        private ServiceProvider SetupDependencyInjection(IResultsReportingService resultsReportingService)
        {
            var serviceCollection = new ServiceCollection();

            serviceCollection.AddSingleton(resultsReportingService)
                .AddDependencies();

            return serviceCollection.BuildServiceProvider();
        }
    }
}
