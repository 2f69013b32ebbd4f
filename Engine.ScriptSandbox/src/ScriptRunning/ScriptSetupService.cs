/*
 * Prepares a loaded script for a run by creating the components it drives and assigning them to
 * its properties. SetupScript checks its inputs, clears the timer registry, then chooses a path
 * from the settings' application type. Web runs get a browser application plus a browser started
 * from the command line and working folder. Other runs get an application started from those same
 * values. Keyboard, mouse, operating system and parameters are attached on both paths.
 */
using System;
using Engine.ScriptSandbox.ScriptComponents;
using Engine.ScriptSandbox.Factories;
using Engine.ScriptSandbox.Settings;
using Engine.ScriptSandbox.Timers;
using SeldaFen.Engine.ScriptBase;
using SeldaFen.Engine.ScriptBase.Components;
using Microsoft.Extensions.Logging;
using Engine.ScriptSandbox.Exceptions;

namespace Engine.ScriptSandbox.ScriptRunning
{
    public class ScriptSetupService : IScriptSetupService
    {
        private readonly IComponentFactory _componentFactory;
        private readonly ILogger _logger;
        private readonly ITimerRegistry _timerRegistry;

        public ScriptSetupService(ITimerRegistry timerRegistry, IComponentFactory componentFactory, ILogger logger)
        {
            if (timerRegistry == null)
                throw new ArgumentNullException(nameof(timerRegistry));

            if (componentFactory == null)
                throw new ArgumentNullException(nameof(componentFactory));

            if (logger == null)
                throw new ArgumentNullException(nameof(logger));

            _timerRegistry = timerRegistry;
            _componentFactory = componentFactory;
            _logger = logger;
        }

        public void SetupScript(IScriptSettings scriptSettings, ScriptBase script)
        {
            // The command line is required on both paths, because it starts either the browser or
            // the application.
            if(string.IsNullOrWhiteSpace(scriptSettings.CommandLine))
                throw new ArgumentException("Commandline cannot be empty");

            if (script == null)
                throw new ArgumentNullException(nameof(script));

            // Clearing stops and drops any timers already in the registry, so the run starts with
            // none left over from earlier use.
            _timerRegistry.Clear();

            IApplication application;
            IWebBrowser webBrowser = null;

            if (scriptSettings.ApplicationType == ApplicationTypes.Web)
            {
                // Start browser
                if (scriptSettings.BrowserType == null)
                {
                    // BrowserType is nullable and is read with .Value below, so this check keeps
                    // that read from throwing InvalidOperationException.
                    throw new ScriptInitializationException("Browser-type was not specified");
                }

                application = _componentFactory.CreateBrowserApplication();

                var cmdLine = scriptSettings.CommandLine;
                var workingFolder = scriptSettings.WorkingFolder;
                webBrowser = _componentFactory.CreateBrowser(scriptSettings.BrowserType.Value, cmdLine, workingFolder);
            }
            else
            {
                application = _componentFactory.CreateApplication(scriptSettings.CommandLine, scriptSettings.WorkingFolder);
            }

            var scriptParameters = new ScriptParameters(scriptSettings.Parameters);
            // Browser stays null for non-web runs, and the parameters are wrapped from the
            // settings on both paths.
            SetScriptComponents(script, application, scriptParameters, webBrowser);
        }

        private void SetScriptComponents(ScriptBase script, IApplication application, IScriptParameters parameters, IWebBrowser browser)
        {
            script.Application = application;
            script.Keyboard = _componentFactory.CreateKeyboard();
            script.Mouse = _componentFactory.CreateMouse();
            script.OperatingSystem = _componentFactory.CreateOperatingSystem();
            script.Parameters = parameters;
            script.Browser = browser;
        }
    }
}
