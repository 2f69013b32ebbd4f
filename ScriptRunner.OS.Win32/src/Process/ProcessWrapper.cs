using System;
using System.Diagnostics;
using System.Linq;
using ScriptRunner.OS.Win32.Extensions;
using SeldaFen.Automation.Win32.Helpers;
using SeldaFen.Automation.Win32.WindowsAPI;

namespace ScriptRunner.OS.Win32.Process
{
    using Process = System.Diagnostics.Process;

    public class ProcessWrapper : IProcessWrapper
    {
        private readonly IWindowHelper _windowHelper;
        private readonly IProcessRegistry _processRegistry;
        private readonly Action<string> _log;
        private readonly Action _heartbeat;
        private readonly string _commandLine;
        private readonly string _workingFolder;
        private Process _process;
        private string _processName;
        private bool _isStartCancelled;
        private IntPtr _mainWindowHandle;

        public ProcessWrapper(string commandLine, string workingFolder, IWindowHelper windowHelper, IProcessRegistry processRegistry, Action<string> log, Action heartbeat)
            : this(windowHelper, processRegistry, log, heartbeat)
        {
            if (string.IsNullOrWhiteSpace(commandLine))
            {
                throw new ArgumentNullException(nameof(commandLine));
            }

            _commandLine = commandLine.Trim();
            _workingFolder = workingFolder;
        }

        public ProcessWrapper(int processId, IWindowHelper windowHelper, IProcessRegistry processRegistry, Action<string> log, Action heartbeat)
            : this(windowHelper, processRegistry, log, heartbeat)
        {
            SetProcess(Process.GetProcessById(processId));
            MainWindowHandle = FindWindowOfProcess(processId);
        }

        private ProcessWrapper(IWindowHelper windowHelper, IProcessRegistry processRegistry, Action<string> log, Action heartbeat)
        {
            _windowHelper = windowHelper ?? throw new ArgumentNullException(nameof(windowHelper));
            _processRegistry = processRegistry ?? throw new ArgumentNullException(nameof(processRegistry));
            _log = log ?? throw new ArgumentNullException(nameof(log));
            _heartbeat = heartbeat;
        }

        public int? ProcessId => _process?.Id;

        public string ProcessName => _processName;

        public string ProcessExecutablePath
        {
            get
            {
                try
                {
                    return _process?.MainModule?.FileName;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The main window found at the start or attach; when none is known yet, the first window of the running process.
        /// </summary>
        public IntPtr MainWindowHandle
        {
            get
            {
                if (_mainWindowHandle == IntPtr.Zero && !ProcessHasExited)
                {
                    _mainWindowHandle = FindWindowOfProcess(_process.Id);
                }

                return _mainWindowHandle;
            }
            private set => _mainWindowHandle = value;
        }

        public bool ProcessHasExited
        {
            get
            {
                if (_process == null)
                {
                    return true;
                }

                _process.Refresh();
                return _process.HasExited;
            }
        }

        public int ProcessExitCode => (_process ?? throw new InvalidOperationException("The process was not started")).ExitCode;

        public bool UsesLauncherProcess { get; private set; }

        public bool AttachIfProcessAlreadyRunning(ProcessStartOptions options)
        {
            if (options == null || !options.DescribesWindow)
            {
                return false;
            }

            var window = _windowHelper.FindWindows(options.MainWindowClass, options.MainWindowTitle, options.ProcessName).FirstOrDefault();
            if (window == IntPtr.Zero)
            {
                return false;
            }

            SetProcess(Process.GetProcessById(Windows.GetWindowProcessId(window)));
            MainWindowHandle = window;
            _log($"Attached to the running process {_process.Id} ({_processName})");
            return true;
        }

        public void StartProcess(ProcessStartOptions options, bool continueOnError, bool forceKillOnExit)
        {
            var (fileName, arguments) = SplitCommandLine(_commandLine);
            var startInfo = new ProcessStartInfo(fileName, arguments) { UseShellExecute = false };
            if (!string.IsNullOrWhiteSpace(_workingFolder))
            {
                startInfo.WorkingDirectory = _workingFolder;
            }

            _isStartCancelled = false;
            var startTime = DateTime.Now.AddSeconds(-1);
            _processName = System.IO.Path.GetFileNameWithoutExtension(fileName);
            try
            {
                _process = Process.Start(startInfo);
            }
            catch (Exception e) when (continueOnError)
            {
                _log($"The process {_processName} could not be started: {e.Message}");
                return;
            }

            _log($"Started process {_process.Id} ({_processName}): {_commandLine}");
            _processRegistry.ProcessStarted(_process.Id, _processName, forceKillOnExit);

            if (options == null)
            {
                return;
            }

            new Func<bool>(() => _isStartCancelled || FindMainWindow(options, startTime, forceKillOnExit)).WaitUntilTrue(options.Timeout, _heartbeat);

            if (_mainWindowHandle != IntPtr.Zero)
            {
                return;
            }

            if (_isStartCancelled)
            {
                throw new OperationCanceledException($"The start of {_processName} was cancelled");
            }

            if (!continueOnError)
            {
                throw new TimeoutException($"The main window of {_processName} did not appear within {options.Timeout} seconds");
            }
        }

        public void TryStopProcess()
        {
            if (!ProcessHasExited)
            {
                _process.CloseMainWindow();
            }
        }

        public void ForceStopProcess()
        {
            if (ProcessHasExited)
            {
                return;
            }

            try
            {
                _process.Kill();
            }
            catch (InvalidOperationException) when (ProcessHasExited)
            {
            }

            _process.WaitForExit(10000);
        }

        public void CancelStartProcess()
        {
            _isStartCancelled = true;
        }

        /// <summary>
        /// Looks for the main window among the windows that match the options: first one of the started process, else
        /// (when the options describe the window) one of a process started since, which makes the started process a launcher.
        /// </summary>
        private bool FindMainWindow(ProcessStartOptions options, DateTime startTime, bool forceKillOnExit)
        {
            var windows = _windowHelper.FindWindows(options.MainWindowClass, options.MainWindowTitle, options.ProcessName)
                .Select(w => new { Handle = w, ProcessId = Windows.GetWindowProcessId(w) })
                .ToList();

            var ownWindow = windows.FirstOrDefault(w => w.ProcessId == _process.Id);
            if (ownWindow != null)
            {
                MainWindowHandle = ownWindow.Handle;
                return true;
            }

            var launched = options.DescribesWindow
                ? windows.Where(w => w.ProcessId != 0).Select(w => new { w.Handle, Process = Process.GetProcessById(w.ProcessId) })
                    .FirstOrDefault(w => w.Process.StartTime >= startTime)
                : null;
            if (launched == null)
            {
                return false;
            }

            _log($"The main window belongs to process {launched.Process.Id}, started by {_processName}");
            SetProcess(launched.Process);
            UsesLauncherProcess = true;
            MainWindowHandle = launched.Handle;
            _processRegistry.ProcessStarted(_process.Id, _processName, forceKillOnExit);
            return true;
        }

        private IntPtr FindWindowOfProcess(int processId)
        {
            return _windowHelper.FindWindows(null, null, null).FirstOrDefault(w => Windows.GetWindowProcessId(w) == processId);
        }

        private void SetProcess(Process process)
        {
            _process = process;
            try
            {
                _processName = process.ProcessName;
            }
            catch (InvalidOperationException)
            {
                // The process has already ended; the name stays the one it was started by.
            }
        }

        /// <summary>
        /// The program (quoted when it holds spaces) and the rest of the line as its arguments.
        /// </summary>
        private static (string, string) SplitCommandLine(string commandLine)
        {
            var end = commandLine.StartsWith("\"") ? commandLine.IndexOf('"', 1) : commandLine.IndexOfAny(new[] { ' ', '\t' });
            if (end < 0)
            {
                return (commandLine.Trim('"'), "");
            }

            return (commandLine.Substring(0, end + (commandLine.StartsWith("\"") ? 1 : 0)).Trim('"'), commandLine.Substring(end + 1).Trim());
        }
    }
}
