/*
 * Declares how a running script reports back: events, measurements, new processes, waits, log
 * messages, errors, abandonment and screenshots. It also exposes abort flags and a download of a
 * known file that yields a DownloadResult.
 */
using ScriptRunner.OS.Win32.Process;
using Microsoft.Extensions.Logging;
using Engine.ScriptSandbox.Settings;

namespace Engine.ScriptSandbox.Services
{
    /// <summary>
    /// Result categories, numbered 0 to 5 by default in declaration order.
    /// </summary>
    public enum ResultTypes
    {
        Measurement,
        Event,
        Error,
        Process,
        ScreenShot,
        WaitCommand
    }

    public interface IResultsReportingService
    {
 
        bool              ScriptAbortRequested     { get; }
        /// <summary>
        /// Has a setter, while ScriptAbortRequested is read-only.
        /// </summary>
        bool              ScriptAbortInitiated     { get; set; }

        void ReportScriptAbandoned    (string error);
        void ReportExecutionError     (string error);
        void ReportNewEvent           (string title, string description);
        void ReportNewMeasurement     (string name, int    value);
        void ReportNewProcess         (int    processId, string processName, bool forceKillOnExit);
        void ReportWaitCall           (double secondsToWait, string waitingText);
        void ReportLogMessage         (string messageText, LogLevel level);
        void ReportScreenshotCall     (string name);
        DownloadResult DownloadKnownFile   (string relativeUrnPart, string destinationPath, bool overwrite);
        void TakeAppFailureScreenshot ();
    }



}
