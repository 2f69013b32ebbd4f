/*
 * Builds the run settings for a standalone script runner from "key=value" command-line arguments.
 * When an argument is absent, it falls back to the first *.cs, *.app or *.prm file in the current
 * folder. The constructor first resolves the script, then reads the application file for the
 * command line, working folder and any browser type. Last, it loads the parameters and adds user
 * and password entries. Missing or malformed input throws an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Engine.ScriptSandbox.Selenium;
using Engine.ScriptSandbox.Settings;
using PrireVik.Engine.Standalone.Extentions;
using SeldaFen.Automation.Win32.Web;
using SeldaFen.Engine.ScriptBase.Components;

namespace PrireVik.Engine.Standalone.ScriptSettings
{
    public class StandAloneScriptSettings : IScriptSettings
    {
        public StandAloneScriptSettings(string[] args)
        {
            var workingFolder = Path.GetFullPath(".");
            // Only arguments containing '=' are kept, keyed in lower case with the rest rejoined,
            // so "Url=a=b" gives key "url" and value "a=b". Two arguments whose keys differ only
            // by case make ToDictionary throw.
            var runnerArguments = args.Where(a=>a.Contains('=')).Select(a=>a.Split('=')).ToDictionary(a=>a[0].ToLower(), a=>string.Join("=", a.Skip(1)));

            // An explicit "script" argument is preferred; the fallback is the first *.cs file in
            // the order Directory.GetFiles returns.
            ScriptPath = runnerArguments.GetValueOrDefault("script", () => Directory.GetFiles(workingFolder, "*.cs").FirstOrDefault());
            if(string.IsNullOrWhiteSpace(ScriptPath))
                throw new Exception(
                    "No valid script could be found. Make sure there is a valid script in the working folder or pass the path like 'Script={script_path}'");

            var applicationPathFinal = runnerArguments.GetValueOrDefault("app", () => Directory.GetFiles(workingFolder, "*.app").FirstOrDefault());
            if(string.IsNullOrWhiteSpace(applicationPathFinal))
                throw new Exception(
                    "No valid application could be found. Make sure there is a valid application in the working folder or pass the path like 'App={app_path}'");

            InitialiseApplicationFields(applicationPathFinal);

            // Created before InitialiseParameters, which writes into this dictionary.
            Parameters = new Dictionary<string, string>();
            InitialiseParameters(runnerArguments, workingFolder);
        }

        /// <inheritdoc />
        public ApplicationTypes ApplicationType { get; private set; }

        /// <inheritdoc />
        public BrowserTypes? BrowserType { get; private set; }

        /// <inheritdoc />
        public string CommandLine { get; private set; }

        /// <inheritdoc />
        public string WorkingFolder { get; private set; }

        /// <inheritdoc />
        public Dictionary<string, string> Parameters { get; }

        /// <inheritdoc />
        public string ScriptPath { get; }

        private void InitialiseParameters(Dictionary<string, string> runnerArguments, string workingFolder)
        {
            var parametersPath = runnerArguments.GetValueOrDefault("parameters", ()=> Directory.GetFiles(workingFolder, "*.prm").FirstOrDefault());

            if (!string.IsNullOrWhiteSpace(parametersPath) && File.Exists(parametersPath))
                ReadParameters(parametersPath, Parameters);

            // Set after the file entries, so these reserved keys replace any same-named file
            // entry; an absent argument yields an empty string.
            Parameters["__user__"] = runnerArguments.GetValueOrDefault("user", "");
            Parameters["__password__"] = runnerArguments.GetValueOrDefault("password", "");
        }

        private void InitialiseApplicationFields(string applicationPath)
        {
            // Line one is the command line and line two, if present, the working folder; any
            // further lines are ignored and WorkingFolder stays null without a second line.
            var appFileLines = File.ReadAllLines(Path.GetFullPath(applicationPath));

            if (appFileLines.Length > 0 && !string.IsNullOrWhiteSpace(appFileLines[0]))
                CommandLine = appFileLines[0].Trim();
            if (appFileLines.Length > 1 && !string.IsNullOrWhiteSpace(appFileLines[1]))
                WorkingFolder = appFileLines[1].Trim();

            if(string.IsNullOrWhiteSpace(CommandLine))
                throw new Exception("The application's command line is empty");

            // Browser entries look like "BROWSER:chrome", and the prefix match ignores case.
            if (CommandLine.StartsWith("BROWSER:", StringComparison.CurrentCultureIgnoreCase))
            {
                var browserTypesByName = new Dictionary<string, BrowserTypes>() {
                    {"chrome", BrowserTypes.Chrome},
                    {"edge42", BrowserTypes.MSEdgeHtml},
                    {"edge44", BrowserTypes.MSEdgeChromium},
                };

                ApplicationType = ApplicationTypes.Browser;
                // The name is the text between the first and second colon, so "browser:Edge44:x"
                // gives "edge44", while "BROWSER:" gives an empty name and throws below.
                var browserName = CommandLine.Split(':')[1].ToLower();

                if(!browserTypesByName.ContainsKey(browserName))
                    throw new Exception($"Invalid browser type. Valid options are '{string.Join("', '", browserTypesByName.Keys)}'");

                BrowserType = browserTypesByName[browserName];

                var currentPath = AppDomain.CurrentDomain.BaseDirectory;
                var driverName = DriverHelper.GetDriverName(BrowserType.Value);
                // CommandLine is replaced with the driver path under a Drivers folder beside the
                // running assembly, and the check below requires that path to exist as a
                // directory.
                CommandLine = Path.Combine(currentPath, "Drivers", driverName);

                if (!Directory.Exists(CommandLine))
                {
                    throw new Exception($"Selenium driver {driverName} is not found in the Drivers folder");
                }
            }
            else
            {
                ApplicationType = ApplicationTypes.Normal;
            }
        }

        private static void ReadParameters(string parametersPath, Dictionary<string, string> parameters)
        {
            var parametersFileLines = File.ReadAllLines(parametersPath);

            foreach (var line in parametersFileLines)
            {
                // Every line needs an '=', so a blank line also throws.
                var parts = line.Split('=');
                if(parts.Length<2)
                    throw new Exception($"Script parameter input is invalid: {line}");
                var key = parts[0];
                var value = string.Join("=", parts.Skip(1));

                // The key is trimmed and lower-cased but the value is kept as is, so " Name =x=y"
                // stores "name" as "x=y"; a later duplicate key overwrites an earlier one.
                parameters[key.Trim().ToLower()] = value;
            }
        }
    }
}
