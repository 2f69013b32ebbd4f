using System;
using System.ComponentModel;
using ScriptRunner.Logging.Interfaces;
using ScriptRunner.OS.Win32.Extensions;
using ScriptRunner.OS.Win32.Process;
using ScriptRunner.Runner.Exceptions;
using ScriptRunner.Runner.Factories;
using ScriptRunner.Runner.Services;
using ScriptRunner.Runner.Timers;
using SeldaFen.Engine.ScriptBase.Components;
using IApplication = SeldaFen.Engine.ScriptBase.Components.IApplication;

namespace ScriptRunner.Runner.ScriptComponents
{
    /// <summary>
    /// Script-facing application component: starts or attaches to a Win32 process, measures its
    /// start time and exposes named timers, waits, events and logging.
    /// </summary>
    public class Application : IApplication
    {
        public const string StartTimeMeasurementId = "app_start_time";
        private const int PauseAfterAppStart = 0;
        private readonly IComponentFactory _componentFactory;
        private readonly IResultsReportingService _resultsReportingService;
        private readonly ILogger _logger;
        private readonly IProcessWrapper _process;
        private readonly ITimerRegistry _timerRegistry;
        private bool _forceKillOnExit;

        public Application(ApplicationTypes applicationType, ITimerRegistry timerRegistry, ILogger logger,
            IComponentFactory componentFactory, IResultsReportingService resultsReportingService,
            IProcessWrapper process = null)
        {
            if (timerRegistry == null)
                throw new ArgumentNullException(nameof(timerRegistry));

            if (componentFactory == null)
                throw new ArgumentNullException(nameof(componentFactory));

            if (resultsReportingService == null)
                throw new ArgumentNullException(nameof(resultsReportingService));

            if (!Enum.IsDefined(typeof(ApplicationTypes), applicationType))
                throw new InvalidEnumArgumentException("applicationType", (int) applicationType, typeof(ApplicationTypes));

            // Only Win32 applications need a process wrapper; other types may pass null, so STOP
            // and ABORT guard against a missing process.
            if (process == null && applicationType == ApplicationTypes.Win32)
                throw new ArgumentNullException(nameof(_process));

            _process = process;
            _timerRegistry = timerRegistry;
            _logger = logger;
            _componentFactory = componentFactory;
            _resultsReportingService = resultsReportingService;
            ApplicationType = applicationType;
        }

        public ApplicationTypes ApplicationType { get; }

        public string CommandLine { get; set; }

        public string WorkingDirectory { get; set; }

        public IWindow MainWindow { get; private set; }

        public bool START(string mainWindowTitle, string mainWindowClass, string processName, int timeout, bool continueOnError, bool forceKillOnExit)
        {
            _logger.Log($"Application.Start({mainWindowTitle}, {mainWindowClass}, {processName}, {timeout}, {continueOnError}, {forceKillOnExit})");

            if (ApplicationType != ApplicationTypes.Win32)
                throw new Exception("The START command may only be used for Windows applications.");

            // Remembered so ABORT can decide later whether to kill the process.
            _forceKillOnExit = forceKillOnExit;

            var options = new ProcessStartOptions(mainWindowTitle, mainWindowClass, processName, timeout);

            // When an already running instance is attached, no start time is measured, because the
            // launch moment is unknown.
            var isAlreadyRunning = _process.AttachIfProcessAlreadyRunning(options);

            if (isAlreadyRunning)
            {
                _logger.Log("The application is already running, the Engine will not measure the start time.", LogLevels.Info);
            }
            else
            {
                // The timer starts before StartProcess so the measurement covers the whole launch
                // until a main window handle exists.
                _timerRegistry.StartTimer(StartTimeMeasurementId);

                _process.StartProcess(options, continueOnError, forceKillOnExit);

                if (_process.MainWindowHandle == IntPtr.Zero)
                {
                    _logger.Log("The main process was not found. Will continue.", LogLevels.Error);

                    // No main window means no meaningful start time, so the timer is cancelled
                    // rather than stopped, and MainWindow stays unset.
                    _timerRegistry.CancelTimer(StartTimeMeasurementId);
                    return false;
                }
            }

            // Stopped only after a main window handle was confirmed; an attached instance never
            // started this timer.
            if (!isAlreadyRunning)
            {
                _timerRegistry.StopTimer(StartTimeMeasurementId);
            }

            MainWindow = _componentFactory.CreateWindow(_process.MainWindowHandle);

            if (!isAlreadyRunning && _process.UsesLauncherProcess)
            {
                _logger.Log("The Engine detected a launcher process for this application. Ignoring the launcher process", LogLevels.Info);
            }

            // PauseAfterAppStart is zero, so this sleep returns at once.
            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(PauseAfterAppStart));
            return true;
        }

        private void StopTimerAndReportMeasurement(string measurementId)
        {
            _timerRegistry.StopTimer(measurementId);
        }

        public void STOP(int timeout)
        {
            if (ApplicationType != ApplicationTypes.Win32)
                throw new Exception("The STOP command may only be used for Windows applications.");

            // Returns quietly when there is no process or it has already exited, so STOP can be
            // called more than once.
            if (_process == null || _process.ProcessHasExited)
                return;

            _logger.Log("Application.Stop()");
            var waitCondition = new Func<bool>(() => _process.ProcessHasExited);
            // A polite stop comes first; the forced stop only follows if the process is still
            // alive after the timeout.
            _process.TryStopProcess();
            waitCondition.WaitUntilTrue(timeout, _logger.LogHeartbeat);
            if (!_process.ProcessHasExited)
                _process.ForceStopProcess();
        }

        public void ABORT(string error)
        {
            _logger.Log("Application.Abort()");
            // The process is killed only when START asked for forceKillOnExit; the script still
            // aborts either way.
            if (_forceKillOnExit)
                _process?.ForceStopProcess();

            throw new ScriptAbortedException(error);
        }

        public void StartTimer(string name)
        {
            ValidateTimerName(name);
            // Timer names are lower-cased, so "Login" and "login" refer to the same timer.
            name = name.ToLower();
            _logger.Log("Timer " + name + " was started", LogLevels.Info);
            _timerRegistry.StartTimer(name);
        }

        public void StopTimer(string name)
        {
            ValidateTimerName(name);
            name = name.ToLower();
            _timerRegistry.StopTimer(name);
            _logger.Log("Timer " + name + " was stopped", LogLevels.Info);
        }

        public void CancelTimer(string name)
        {
            ValidateTimerName(name);
            name = name.ToLower();
            _timerRegistry.CancelTimer(name);
            _logger.Log("Timer " + name + " was cancelled", LogLevels.Info);
        }

        public void Wait(double seconds, bool showOnScreen = false, string onScreenText = "Waiting...")
        {
            _logger.Log($"Wait {seconds} seconds", LogLevels.Verbose);

            if (showOnScreen)
                _resultsReportingService.ReportWaitCommand(seconds, onScreenText);

            // Short waits sleep in one go; longer ones are split into 10-second slices so a
            // heartbeat is logged between them.
            if (seconds < 10)
            {
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(seconds));
            }
            else
            {
                // Long waits are rounded to whole seconds, e.g. 25.6 becomes 26, which is 2 slices
                // of 10 and a remainder of 6.
                var waitSeconds = Math.Round(seconds);
                var loopCount = Math.Floor(waitSeconds / 10.0);
                var remainder = waitSeconds % 10;

                //Wait maximum 10 seconds at a time.
                for (int i = 0; i < loopCount; i++)
                {
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(10));
                    _logger.LogHeartbeat();
                }

                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(remainder));
            }

            _logger.Log("Finished waiting", LogLevels.Verbose);
        }

        public void CreateEvent(string title, string description = null)
        {
            // Reporting failures are logged and swallowed so an event can never stop the script.
            try
            {
                _resultsReportingService.ReportNewEvent(title, description);
            }
            catch (Exception e)
            {
                _logger.Log("Error while invoking OnNewEvent: " + e.Message, LogLevels.Error);
            }
        }

        public void Log(string message)
        {
            _logger.Log("Script Log: '" + message + "'", LogLevels.Info);
        }

        public void Log(object component)
        {
            _logger.Log($"Script Log: '{component}'", LogLevels.Info);
        }

        /// <summary>
        /// Allows only letters, digits and underscore. A null name throws when enumerated; an empty
        /// name passes.
        /// </summary>
        private static void ValidateTimerName(string name)
        {
            foreach (var c in name)
            {
                if (!char.IsLetterOrDigit(c) && c != '_')
                    throw new InvalidOperationException("Invalid timer name " + name + ". Timers can only contain alphanumerical characters and underscore");
            }
        }

        /// <summary>
        /// Explicit implementation so scripts calling GetType through the interface get the runtime
        /// type.
        /// </summary>
        Type IApplication.GetType()
        {
            return GetType();
        }
    }
}
