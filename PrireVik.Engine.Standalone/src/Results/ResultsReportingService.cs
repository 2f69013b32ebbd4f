/*
 * Console-backed results reporting for standalone script runs: each report is printed, mostly in a
 * colour chosen per kind, and no abort is ever requested. Downloads are served by copying files
 * from a ScriptContent folder beside the running assembly. Processes reported with forceKillOnExit
 * are attached through the process factory and collected, so CleanupProcessesThatScriptStarted can
 * stop them and their children once the script has finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Engine.OS.Win32.Process;
using Engine.ScriptSandbox.Services;
using Microsoft.Extensions.Logging;

namespace PrireVik.Engine.Standalone.Results
{
    public class ResultsReportingService : IResultsReportingService
    {
        private readonly IProcessFactory _processFactory;
        public bool ScriptAbortRequested => false;

        /// <summary>
        /// Callers can set this, but nothing in this class reads it.
        /// </summary>
        public bool ScriptAbortInitiated { get; set; }

        public ResultsReportingService(IProcessFactory processFactory)
        {
            _processFactory = processFactory ?? throw new ArgumentNullException(nameof(processFactory));
        }

        public void ReportScriptAbandoned(string error)
        {
            ConsoleWriteWithColor($"The script was abandoned with reason: '{error}'", ConsoleColor.DarkMagenta);
        }

        public void ReportExecutionError(string error)
        {
            ConsoleWriteWithColor($"The script encountered an error: '{error}'", ConsoleColor.DarkRed);
        }

        public void ReportNewEvent(string title, string description)
        {
            ConsoleWriteWithColor($"The script reported an event: '{title}' with description '{description}'", ConsoleColor.DarkYellow);
        }

        public void ReportNewMeasurement(string name, int value)
        {
            ConsoleWriteWithColor($"The script reported a measurement: '{name}' = {value}", ConsoleColor.DarkYellow);
        }

        /// <summary>
        /// Filled by ReportNewProcess and walked by CleanupProcessesThatScriptStarted; it is never
        /// cleared, so a second cleanup would stop the same entries again.
        /// </summary>
        public List<IChildProcessWrapper> _processesToKill = new List<IChildProcessWrapper>();
        public void ReportNewProcess(int processId, string processName, bool forceKillOnExit)
        {
            var forceKillLogMessage = "";
            // Processes reported without forceKillOnExit are only logged and are left running
            // after the script.
            if (forceKillOnExit)
            {
                var proc = _processFactory.Attach(processId);
                _processesToKill.Add(proc);
                forceKillLogMessage = $" This process will be terminated at the end of the script";
            }

            ConsoleWriteWithColor($"The script reported a created process: '{processName}' {forceKillLogMessage}", ConsoleColor.Cyan);
        }

        public void ReportWaitCall(double secondsToWait, string waitingText)
        {
            Console.WriteLine($"The script is going to wait for: '{secondsToWait}' with text '{waitingText}'");
        }

        public void ReportScreenshotCall(string name)
        {
            ConsoleWriteWithColor($"The script requested a screen shot with name '{name}'", ConsoleColor.DarkYellow);
        }

        public DownloadResult DownloadKnownFile(string relativeUrnPart, string destinationPath, bool overwrite)
        {
            ConsoleWriteWithColor($"The script requested a download of file '{relativeUrnPart}'", ConsoleColor.DarkYellow);
            
            // Colons act as path separators: 'docs:a.txt' becomes 'docs/a.txt', so the source is
            // <assembly dir>/ScriptContent/docs/a.txt.
            var relPart = relativeUrnPart.Replace(":", "/");
            var path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ScriptContent", relPart);

            try
            {
                // Any copy failure, such as a missing source or an existing destination with
                // overwrite false, becomes an error result carrying the exception message.
                File.Copy(path, destinationPath, overwrite);
            }
            catch (Exception e)
            {
                return DownloadResult.CreateError(e.Message);
            }
            return DownloadResult.SuccessResult;
        }

        /// <summary>
        /// Does nothing in standalone runs; no screenshot is taken.
        /// </summary>
        public void TakeAppFailureScreenshot()
        {
        }

        public void ReportLogMessage(string messageText, LogLevel level)
        {
            Console.WriteLine($"Script Log [{level}] '{messageText}'");
        }

        public void CleanupProcessesThatScriptStarted()
        {
            foreach (var proc in _processesToKill)
            {
                Console.WriteLine($"Verifying process {proc.ProcessName}");
                // Processes are stopped in the order they were reported.
                proc.StopProcessAndAllChildren();
            }
        }

        private static void ConsoleWriteWithColor(string text, ConsoleColor color)
        {
            var oldColor = Console.ForegroundColor;
            Console.ForegroundColor = color;
            Console.WriteLine(text);
            // Restoring the previous colour keeps later plain WriteLine calls unaffected.
            Console.ForegroundColor = oldColor;
        }
    }
}
