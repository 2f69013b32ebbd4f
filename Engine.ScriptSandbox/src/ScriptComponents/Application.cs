using System;
using System.ComponentModel;
using System.Threading;
using Engine.ScriptSandbox.Exceptions;
using Engine.ScriptSandbox.Factories;
using Engine.ScriptSandbox.Services;
using Engine.ScriptSandbox.Timers;
using SeldaFen.Engine.ScriptBase.Components;
using Microsoft.Extensions.Logging;
using ScriptRunner.OS.Win32.Extensions;
using ScriptRunner.OS.Win32.Process;

namespace Engine.ScriptSandbox.ScriptComponents
{
    /// <summary>
    /// Wrapper class around an application process
    /// </summary>
    public class Application : IApplication
    {
        public const string StartTimeMeasurementId = "app_start_time";
        public const string StartScreenshotName = "app_start";
        private const double PauseAfterAppStart = 0.7;
        private bool _forceKillOnExit;
        private readonly IComponentFactory _componentFactory;
        private readonly IResultsReportingService _resultsReportingService;
        private readonly ILogger _logger;
        private readonly IProcessWrapper _process;
        private readonly ITimerRegistry _timerRegistry;

        /// <param name="timerRegistry">A <see cref="ITimerRegistry"/> instance</param>
        /// <param name="logger">A <see cref="ILogger"/> instance for logging messages</param>
        /// <param name="componentFactory">A <see cref="IComponentFactory"/> instance for creating windows</param>
        /// <param name="resultsReportingService">A <see cref="IResultsReportingService"/> instance to let the client know about certain events during the script execution</param>
        /// <param name="process">An optional <see cref="IProcessWrapper"/> class to wrap around the started process. Is required if ApplicationType is Windows</param>
        public Application(ApplicationTypes applicationType, ITimerRegistry timerRegistry,
            ILogger logger, IComponentFactory componentFactory, IResultsReportingService resultsReportingService, IProcessWrapper process = null)
        {
            if (timerRegistry == null)
            {
                throw new ArgumentNullException(nameof(timerRegistry));
            }
            if (componentFactory == null)
            {
                throw new ArgumentNullException(nameof(componentFactory));
            }
            if (resultsReportingService == null)
            {
                throw new ArgumentNullException(nameof(resultsReportingService));
            }
            if (!Enum.IsDefined(typeof(ApplicationTypes), applicationType))
            {
                throw new InvalidEnumArgumentException(nameof(applicationType), (int)applicationType, typeof(ApplicationTypes));
            }
            _process = process;
            _timerRegistry = timerRegistry;
            _logger = logger;
            _componentFactory = componentFactory;
            _resultsReportingService = resultsReportingService;

            ApplicationType = applicationType;

            if (applicationType == ApplicationTypes.Windows)
            {
                if (process == null)
                {
                    throw new ArgumentNullException(nameof(_process));
                }
                if (_process.MainWindowHandle != IntPtr.Zero)
                {
                    MainWindow = _componentFactory.CreateWindow(_process.MainWindowHandle);
                    CommandLine = _process.ProcessExecutablePath;
                    //It's not possible to retrieve the working directory, but it isn't used for anything either
                    WorkingDirectory = "";
                }
            }
        }

        /// <summary>
        /// A PowerShell friendly getter which returns the embedded <see cref="IProcessWrapper"/> instance
        /// </summary>
        public IProcessWrapper ApplicationProcess => _process;

        /// <summary>
        /// A ReadOnly property to indicate the internal type of app.
        /// </summary>
        public ApplicationTypes ApplicationType { get; }

        /// <summary>
        /// The command line used to start the application.
        /// </summary>
        public string CommandLine { get; set; }

        /// <summary>
        /// The working directory used to start the application.
        /// </summary>
        public string WorkingDirectory { get; set; }

        /// <summary>
        /// A Window object that represents the windows main window.
        /// </summary>
        public IWindow MainWindow { get; private set; }

        /// <summary>
        /// <para>START OPTION_MainWindowTitle OPTION_MainWindowClass OPTION_ProcessName OPTION_TimeOut OPTION_ContinueOnError OPTION_ForceKillOnExit</para>
        /// 
        /// Starts an application process and returns a Win32 Window object associated with the applications main window.
        /// 
        /// <para>OPTION_MainWindowTitle: Optional. Default NULL. Use this optional parameter to define the title of the main window.</para>
        /// 
        /// <para>OPTION_MainWindowClass: Optional. Default NULL. Use this optional parameter to define the class name of the main window. You can use Spy++ to find the class name of a window.</para>
        /// 
        /// <para>OPTION_TimeOut: Optional. Default 60 seconds. Defines the number of seconds to wait for the main window to appear. If the main window does not appear during the defined time, program execution stops and the communication log contains an error message.</para>
        /// 
        /// <para>OPTION_ContinueOnError: Optional. Default False. When True, the Engine continues if the main window is not found</para>
        /// 
        /// <para>OPTION_ForceKillOnExit: Optional. Default True. Set this to False if you do not want the Engine to close the app when the script is completed</para>
        /// </summary>
        /// <param name="mainWindowTitle">The title of the main window</param>
        /// <param name="mainWindowClass">The class of the main window</param>
        /// <param name="processName">The process name</param>
        /// <param name="timeout">The maximum time to wait for the main window in seconds</param>
        /// <param name="continueOnError">Boolean indicating whether or not the script should fail if the timeout is triggered</param>
        /// <param name="forceKillOnExit">Boolean indicating whether or not the application should be killed by the script directly after running a script</param>
        /// <returns>True when the application was started (or already running), false when the MainWindow was not found and continueOnError is true.</returns>
        public bool START(string mainWindowTitle, string mainWindowClass, string processName, int timeout, bool continueOnError, bool forceKillOnExit)
        {
            _logger.LogInformation($"Application.Start({mainWindowTitle}, {mainWindowClass}, {processName}, {timeout}, {continueOnError}, {forceKillOnExit})");

            if (ApplicationType != ApplicationTypes.Windows)
            {
                throw new Exception("The START command may only be used for Windows applications.");
            }

            _forceKillOnExit = forceKillOnExit;
            var options = new ProcessStartOptions(mainWindowTitle, mainWindowClass, processName, timeout);

            //First check if the application is not running already, in this case we'll attach to the process instead
            var isAlreadyRunning = _process.AttachIfProcessAlreadyRunning(options);
            if (isAlreadyRunning)
            {
                _logger.LogInformation("The application is already running, the Engine will not measure the start time.");
            }
            else
            {
                _timerRegistry.StartTimer(StartTimeMeasurementId);
                _process.StartProcess(options, continueOnError, forceKillOnExit);

                //if no window was found, continueOnError is true, and the timeout is triggered, the handle will still be IntPtr.Zero.
                if (_process.MainWindowHandle == IntPtr.Zero)
                {
                    _logger.LogWarning("The main process was not found. Will continue.");
                    _timerRegistry.CancelTimer(StartTimeMeasurementId);
                    return false;
                }
            }

            if (!isAlreadyRunning)
            {
                _timerRegistry.StopTimer(StartTimeMeasurementId);
            }
            MainWindow = _componentFactory.CreateWindow(_process.MainWindowHandle);

            if (!isAlreadyRunning && _process.UsesLauncherProcess)
            {
                _logger.LogInformation("The Engine detected a launcher process for this application. Ignoring the launcher process");
            }

            Thread.Sleep(TimeSpan.FromSeconds(PauseAfterAppStart));
            //Call the callback to notify listeners that a screenshot should be taken of the application.
            _resultsReportingService.ReportScreenshotCall(StartScreenshotName);

            return true;
        }

        /// <summary>
        /// <para>STOP OPTION_TimeOut</para>
        /// 
        /// Stops the application: asks it to close, and kills it when it has not ended within the timeout.
        /// 
        /// <para>OPTION_TimeOut: Optional. Default 5 seconds. The number of seconds to wait for the application to close before it is killed.</para>
        /// </summary>
        /// <param name="timeout">The number of seconds to wait for the application to close</param>
        public void STOP(int timeout)
        {
            if (ApplicationType != ApplicationTypes.Windows)
            {
                throw new Exception("The STOP command may only be used for Windows applications.");
            }

            if (_process == null || _process.ProcessHasExited)
            {
                return;
            }

            _logger.LogInformation("Application.Stop()");
            _process.TryStopProcess();
            new Func<bool>(() => _process.ProcessHasExited).WaitUntilTrue(timeout, _logger.LogHeartbeat);
            if (!_process.ProcessHasExited)
            {
                _process.ForceStopProcess();
            }
        }

        private void StopTimerAndReportMeasurement(string measurementId)
        {
            _timerRegistry.StopTimer(measurementId);
            
        }

        /// <summary>
        /// <para>ABORT OPTION_Error</para>
        /// 
        /// Stops the execution of the script when the application detects the the application is not working correctly.
        /// 
        /// <para>OPTION_Error: Error message to add to the logging</para>
        /// </summary>
        /// <param name="error">Error message to add to the logging</param>
        public void ABORT(string error)
        {
            _logger.LogInformation("Application.Abort()");

            _resultsReportingService.TakeAppFailureScreenshot(); //Prior to terminating app, record screenshot of the app.
            if (_forceKillOnExit)
            {
                _process?.ForceStopProcess();
            }

            throw new ScriptAbortedException(error);
        }

        /// <summary>
        /// <para>Application.StartTimer Parameter_NAME</para>
        /// 
        /// Starts timing a measurement on (for example) application level.
        /// 
        /// <para>Parameter_NAME: Mandatory. String. the name of the timer</para>
        /// </summary>
        public void StartTimer(string name)
        {
            ValidateTimerName(name);
            name = name.ToLower();
            _logger.LogInformation("Timer " + name + " was started");
            _timerRegistry.StartTimer(name);
        }

        /// <summary>
        /// <para>Application.StopTimer Parameter_NAME</para>
        /// 
        /// Stops timing the a running measurement on (for example) application level. Application.StopTimer call timing on application level.
        /// 
        /// <para>Parameter_NAME: Mandatory. String. the name of the timer</para>
        /// </summary>
        public void StopTimer(string name)
        {
            ValidateTimerName(name);
            name = name.ToLower();
            _timerRegistry.StopTimer(name);
            _logger.LogInformation("Timer " + name + " was stopped");
        }

        /// <summary>
        /// <para>Application.CancelTimer Parameter_NAME</para>
        /// 
        /// Clears a measurement on (for example) application level without reporting it. Application.CancelTimer clears a measurement on application level.
        /// 
        /// <para>Parameter_NAME: Mandatory. String. the name of the timer</para>
        /// </summary>
        public void CancelTimer(string name)
        {
            ValidateTimerName(name);
            name = name.ToLower();
            _timerRegistry.CancelTimer(name);
            _logger.LogInformation("Timer " + name + " was cancelled");
        }

        /// <summary>
        /// Waits a given amount of <paramref name="seconds"/>, using seconds with decimal places is supported (for example: "0.25" seconds to wait 250 milliseconds.)
        /// </summary>
        public void Wait(double seconds, bool showOnScreen = false, string onScreenText = "Waiting...")
        {
            _logger.LogInformation($"Wait {seconds} seconds");

            if (showOnScreen)
            {
                _resultsReportingService.ReportWaitCall(seconds, onScreenText);
            }

            // Pause/wait for the desired amount of time using the Thread.Sleep method.
            if (seconds < 10)
            {
                Thread.Sleep(TimeSpan.FromSeconds(seconds));
            }
            else
            {
                // Split up the wait into 10 second heartbeats.
                // This ensures the heartbeat is logged at least every 10 seconds so as to prevent uber.exe from killing the sandbox process due to a hung process scenario.
                double totalSeconds = Math.Round(seconds);
                double numberOfFullTens = Math.Floor(totalSeconds/10);
                double numberOfSeconds = totalSeconds%10;
                for (int i = 0; i < numberOfFullTens; i++)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(10));
                    _logger.LogHeartbeat();
                }
                Thread.Sleep(TimeSpan.FromSeconds(numberOfSeconds));
            }

            _logger.LogInformation("Finished waiting");
        }

        /// <summary>
        /// Creates a new event
        /// </summary>
        public void CreateEvent(string title, string description = null)
        {
            try
            {
                _resultsReportingService.ReportNewEvent(title, description);
            }
            catch (Exception ex)
            {
                _logger.LogWarning("Error while invoking OnNewEvent: " + ex.Message);
            }
        }

        #region logging
        /// <summary>
        /// Logs a message in the text log
        /// </summary>
        /// <param name="message">The message to log</param>
        public void Log(string message)
        {
            _logger.LogInformation("Script Log: '" + message + "'");
        }

        /// <summary>
        /// Logs an object in the text log, used to invoke the .ToString() method of COM objects
        /// </summary>
        /// <param name="component">The object to log</param>
        public void Log(object component)
        {
            _logger.LogInformation($"Script Log: '{component}'");
        }
        #endregion

        private static void ValidateTimerName(string name)
        {
            foreach (var c in name)
            {
                if (!char.IsLetterOrDigit(c) && c != '_')
                {
                    throw new InvalidOperationException("Invalid timer name " + name + ". Timers can only contain alphanumerical characters and underscore");
                }
            }
        }
        Type IApplication.GetType() => GetType();
    }
}
