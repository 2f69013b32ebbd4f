/*
 * Run settings handed to the sandbox domain; as a MarshalByRefObject, they are reached there
 * through a proxy rather than copied. Environment variables in the command line and working folder
 * are expanded once, at construction.
 */
using Engine.ScriptSandbox.Settings;
using SeldaFen.Automation.Win32.Web;
using SeldaFen.Engine.ScriptBase.Components;
using System;
using System.Collections.Generic;

namespace Engine.ScriptRunner.Settings
{
    public class ScriptSettings : MarshalByRefObject, IScriptSettings
    {
        public ScriptSettings(ApplicationTypes applicationType, string commandLine, string workingFolder, Dictionary<string, string> parameters, BrowserTypes? browserType = null)
        {
            // Empty and whitespace-only command lines are rejected too, with
            // ArgumentNullException; for browser applications this value is the driver folder
            // path.
            if (string.IsNullOrWhiteSpace(commandLine))
            {
                throw new ArgumentNullException(nameof(commandLine));
            }
            ApplicationType = applicationType;
            BrowserType = browserType;
            CommandLine = Environment.ExpandEnvironmentVariables(commandLine);
            // A null working folder stays null, because ExpandEnvironmentVariables throws on null.
            WorkingFolder = workingFolder == null ? null : Environment.ExpandEnvironmentVariables(workingFolder);
            Parameters = parameters;
        }

        public ApplicationTypes ApplicationType { get; }

        public BrowserTypes? BrowserType { get; }

        public string CommandLine { get; }

        public string WorkingFolder { get; }

        public Dictionary<string, string> Parameters { get; }
    }
}
