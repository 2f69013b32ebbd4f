/*
 * Holds the validated settings for one script run. The command line, working folder and script
 * assembly file must not be blank, and even whitespace throws ArgumentNullException. Environment
 * variables such as %TEMP% are expanded only in the command line and working folder. The results
 * folder and parameters are stored as given and may be null.
 */
using System;
using System.Collections.Generic;

namespace ScriptRunner.Runner.Settings
{
    public class ScriptSettings
    {
        public ScriptSettings(
            string commandLine, string workingFolder, string scriptAssemblyFile, string resultsFolder, Dictionary<string, string> parameters)
        {
            if (string.IsNullOrWhiteSpace(commandLine)) throw new ArgumentNullException("commandLine");
            if (string.IsNullOrWhiteSpace(workingFolder)) throw new ArgumentNullException("workingFolder");
            if (string.IsNullOrWhiteSpace(scriptAssemblyFile)) throw new ArgumentNullException("scriptAssemblyFile");

            CommandLine = Environment.ExpandEnvironmentVariables(commandLine);
            WorkingFolder = Environment.ExpandEnvironmentVariables(workingFolder);
            ScriptAssemblyFile = scriptAssemblyFile;
            ResultsFolder = resultsFolder;
            Parameters = parameters;
        }

        public string CommandLine { get; }
        public string WorkingFolder { get; }
        public string ScriptAssemblyFile { get; }
        public string ResultsFolder { get; }
        public Dictionary<string, string> Parameters { get; }
    }
}
