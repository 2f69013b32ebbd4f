/*
 * Prepares a script object and runs its Execute method. The public RunScript checks the settings
 * and clears the timer registry, so timers from an earlier run are gone. It then builds the
 * application from the command line and working folder and wraps the parameters. The private
 * overload assigns the application, keyboard, mouse, operating system and parameters to the
 * script, then calls Execute by reflection on the calling thread.
 */
using System;
using System.Reflection;

using Windows = SeldaFen.Automation.Win32.Components;
using ScriptRunner.Logging.Interfaces;
using ScriptRunner.Runner.Factories;
using ScriptRunner.Runner.Exceptions;
using ScriptRunner.Runner.ScriptComponents;
using ScriptRunner.Runner.Settings;
using ScriptRunner.Runner.Timers;

using SeldaFen.Engine.ScriptBase;
using SeldaFen.Engine.ScriptBase.Components;


namespace ScriptRunner.Runner.ScriptRunning
{
    public class ScriptRunner : IScriptRunner
    {
        private readonly IComponentFactory _componentFactory;
        private readonly ILogger _logger;
        private readonly ITimerRegistry _timerRegistry;

        public ScriptRunner(ITimerRegistry timerRegistry, IComponentFactory componentFactory, ILogger logger)
        {
            if (timerRegistry == null) throw new ArgumentNullException("timerRegistry");
            if (componentFactory == null) throw new ArgumentNullException("componentFactory");
            if (logger == null) throw new ArgumentNullException("logger");
            
            _timerRegistry = timerRegistry;
            _componentFactory = componentFactory;
            _logger = logger;
        }

        public void RunScript(ScriptSettings scriptSettings, ScriptBase script)
        {
            if (string.IsNullOrWhiteSpace(scriptSettings.CommandLine))
            {
                throw new ArgumentException("Commandline cannot be empty");
            }

            if (script == null)
                throw new ArgumentNullException("script");

            _timerRegistry.Clear();

            var app = _componentFactory.CreateApplication(scriptSettings.CommandLine, scriptSettings.WorkingFolder);
            var parameters = new ScriptParameters(scriptSettings.Parameters);
            
            _logger.Log("Starting script", LogLevels.Quiet);
            RunScript(script, app, parameters);
            _logger.Log("Script complete", LogLevels.Quiet);
        }

        private void RunScript(ScriptBase script, IApplication application, IScriptParameters parameters, string browserType = null)
        {
            script.Application = application;
            script.Keyboard = _componentFactory.CreateKeyboard();
            script.Mouse = _componentFactory.CreateMouse();
            script.OperatingSystem = _componentFactory.CreateOperatingSystem();

            script.Parameters = parameters;

            var type = application.ApplicationType;

            // Finds a public or non-public instance method named Execute; more than one overload
            // makes GetMethod throw AmbiguousMatchException.
            var entryPoint = script.GetType().GetMethod("Execute", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

            if (entryPoint == null)
            {
                throw new ScriptInitializationException("The script entry-point could not be found. Make sure your script has an parameterless Execute function 'void Execute()'.");
            }

            // Passing no arguments requires Execute to be parameterless, or Invoke throws
            // TargetParameterCountException. An exception thrown by the script comes out wrapped
            // in TargetInvocationException.
            entryPoint.Invoke(script, new object[] {});
        }
    }
}
