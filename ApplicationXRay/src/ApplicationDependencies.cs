using Engine.ScriptSandbox.Services;
using Engine.ScriptSandbox.Timers;
using Microsoft.Extensions.Logging;
using ScriptRunner.OS.Win32.FileSystemWrapper;
using ScriptRunner.OS.Win32.RegistryWrapper;

namespace ApplicationXRay
{
    /// <summary>
    /// The services that the sandbox's components ask for. The tool runs actions outside of a script run, so
    /// each one does nothing: no results are reported, no timers kept, no files or registry keys touched.
    /// </summary>
    public static class ApplicationDependencies
    {
        public class DummyResultsReportingService : IResultsReportingService
        {
            public static readonly DummyResultsReportingService Instance = new DummyResultsReportingService();

            private DummyResultsReportingService()
            {
            }

            /// <summary>
            /// Never: a requested abort would make the sandbox's logger abandon every log line.
            /// </summary>
            public bool ScriptAbortRequested => false;

            public bool ScriptAbortInitiated { get; set; }

            public void ReportScriptAbandoned(string error)
            {
            }

            public void ReportExecutionError(string error)
            {
            }

            public void ReportNewEvent(string title, string description)
            {
            }

            public void ReportNewMeasurement(string name, int value)
            {
            }

            public void ReportNewProcess(int processId, string processName, bool forceKillOnExit)
            {
            }

            public void ReportWaitCall(double secondsToWait, string waitingText)
            {
            }

            public void ReportLogMessage(string messageText, LogLevel level)
            {
            }

            public void ReportScreenshotCall(string name)
            {
            }

            public DownloadResult DownloadKnownFile(string relativeUrnPart, string destinationPath, bool overwrite)
            {
                return DownloadResult.CreateError("Known files are only downloaded during a script run");
            }

            public void TakeAppFailureScreenshot()
            {
            }
        }

        public class DummyTimerRegistry : ITimerRegistry
        {
            public static readonly DummyTimerRegistry Instance = new DummyTimerRegistry();

            private DummyTimerRegistry()
            {
            }

            public void Clear()
            {
            }

            public ITimerResult[] GetTimerResults()
            {
                return new ITimerResult[0];
            }

            public void StartTimer(string timerName)
            {
            }

            public long StopTimer(string timerName)
            {
                return 0;
            }

            public void CancelTimer(string timerName)
            {
            }
        }

        public class DummyFileSystemWrapper : IFileSystemWrapper
        {
            public static readonly DummyFileSystemWrapper Instance = new DummyFileSystemWrapper();

            private DummyFileSystemWrapper()
            {
            }

            public void CopyFile(string sourcePath, string destinationPath, bool overwrite = false)
            {
            }

            public void CopyFolder(string sourcePath, string destinationPath, bool overwrite = false)
            {
            }

            public void RemoveFile(string path)
            {
            }

            public void RemoveFolder(string path)
            {
            }

            public bool DirectoryExists(string path)
            {
                return false;
            }

            public void ExtractZip(string sourcePath, string destinationFolder, bool overwrite = false)
            {
            }
        }

        public class DummyRegistryWrapper : IRegistryWrapper
        {
            public static readonly DummyRegistryWrapper Instance = new DummyRegistryWrapper();

            private DummyRegistryWrapper()
            {
            }

            public void RegImport(string registryFile)
            {
            }
        }
    }
}
