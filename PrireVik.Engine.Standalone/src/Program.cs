/*
 * Console entry point that reads key=value settings and compiles the script file. If compilation
 * produced errors it prints them and stops; otherwise it runs the assembly bytes in a sandbox that
 * reports to a console results service. After the run it stops the processes the script flagged
 * for termination. Any exception is reduced to its message on the console.
 */
using System;
using System.IO;
using System.Linq;
using Engine.OS.Win32.Process;
using Engine.ScriptSandbox;
using Engine.ScriptSandbox.Services;
using PrireVik.Engine.Standalone.Compiler;
using PrireVik.Engine.Standalone.Logging;
using PrireVik.Engine.Standalone.Results;
using PrireVik.Engine.Standalone.ScriptSettings;
using SeldaFen.Automation.Win32.Web;

namespace PrireVik.Engine.Standalone
{
    /// <summary>
    /// Main class for standalone script executions (e.g. from VS)
    /// </summary>
    class Program
    {
        /// <summary>
        /// Main method
        /// </summary>
        /// <param name="args">key=value string argument list</param>
        static void Main(string[] args)
        {
            try
            {
                var scriptSettings = new StandAloneScriptSettings(args);
                var compiler = new StandAloneScriptCompiler();

                //read a test script

                var rawScriptText = File.ReadAllText(scriptSettings.ScriptPath);

                var compileResult = compiler.GenerateAssemblyBytes(rawScriptText);

                var errors = compileResult.Item1;
                // Any compiler error prevents the script from running; each error is printed and
                // Main returns.
                if (errors.Count > 0)
                {
                    var allErrors = errors;
                    foreach (var error in allErrors)
                    {
                        Console.WriteLine(error);
                    }
                    return;
                }

                var assemblyBytes = compileResult.Item2;

                //Setup DPI values, so our math returns on actual pixels everywhere
                var scaling = DisplayInfo.DisplayScaling;


                var resultReportingService = new ResultsReportingService(new ProcessFactory(new StandAloneScriptLogger()));
                var sandbox = new Sandbox();
                sandbox.RunScript(assemblyBytes, scriptSettings, resultReportingService);

                // Reached only when RunScript returns; an exception skips this step and jumps to
                // the catch below.
                resultReportingService.CleanupProcessesThatScriptStarted();

                Console.WriteLine("The script ended");
              
            }
            catch (Exception e)
            {
                Console.WriteLine("The script encountered an error:");
                // Only the message is printed, not the stack trace.
                Console.WriteLine(e.Message);
            }
        }

        
    }
}
