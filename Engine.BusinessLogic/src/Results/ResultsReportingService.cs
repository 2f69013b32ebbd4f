/*
 * Collects what a running script reports, such as log lines, events, measurements, errors,
 * screenshots and child processes, and forwards the reports to server-side services. Reporting
 * methods only enqueue a deferred async delegate under a lock. A loop started in the constructor
 * then sends the queued delegates one at a time in call order, so a slow or failing upload never
 * blocks the script. The instance is reused: BeforeScriptStart must run before each script to
 * reset per-script state, and AfterScriptEnd waits for the queue to drain before clearing the
 * process list and the collected log. Log calls refresh a heartbeat that ScriptIsUnResponsive
 * checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Engine.BusinessLogic.Extensions;
using Engine.BusinessLogic.Pause;
using Engine.BusinessLogic.SessionManagement;
using Engine.BusinessLogic.Time;
using Engine.BusinessLogic.Values;
using Engine.OS.Win32.Process;
using Engine.Resources;
using Engine.ScriptRunner.Execution;
using Engine.ScriptRunner.Results.Values;
using Engine.ScriptSandbox.Services;
using SeldaFen.Automation.NetCore.Helpers;
using MideZa.Core.Extensions.Tasks;
using Microsoft.Extensions.Logging;

namespace Engine.BusinessLogic.Results
{
  /// <summary>
  /// Deriving from MarshalByRefObject lets callers in another application domain use this instance
  /// by reference through a proxy.
  /// </summary>
  public class ResultsReportingService: MarshalByRefObject, IServerResultsReportingService, IResultsReportingService
  {
    /// <summary>
    /// A script that sends no log message for longer than this counts as unresponsive.
    /// </summary>
    readonly TimeSpan _scriptResponsivenessTimeout = TimeSpan.FromSeconds(120);

    private DateTime _scriptStartTime;

    /// <summary>
    /// FIFO queue of pending server calls; every access to it is made under a lock on the queue
    /// itself.
    /// </summary>
    private readonly Queue<Func<Task>> _reportingTasks = new Queue<Func<Task>>();
    private readonly List<ScriptChildProcess> _scriptProcesses = new List<ScriptChildProcess>();
    /// <summary>
    /// Script log collected since the last AfterScriptEnd; its text is attached to execution-error
    /// reports.
    /// </summary>
    private readonly StringBuilder _logBuilder = new StringBuilder();

    /// <summary>
    /// Holds the first successful TakeAppFailureScreenshot of the current script, which is sent
    /// with an execution error.
    /// </summary>
    private byte[] _appFailureScreenshot;

    /// <summary>
    /// Deadline in server time; while it is null, ScriptAbortRequested stays false.
    /// </summary>
    private DateTime? _scriptMaxEndTime;

    private DateTime _scriptHeartbeatTimeStamp;

    private IDiscoveredSession Session => _sessionManagement?.Session;
    /// <summary>
    /// Read when a queued delegate runs, not when it is enqueued, so a report goes to whatever
    /// execution is current at sending time.
    /// </summary>
    private AppScriptExecution AppExecution => _sessionManagement.CurrentAppExecution;


    // CONSTRUCTOR ==============================================================================================================
    private readonly ISessionManagement _sessionManagement;
    private readonly IMeasurementReportingService _measurementReportingService;
    private readonly IFunctionalEventReportingService _functionalEventReportingService;
    private readonly IPauseService _pauseService;
    private readonly IContentDelivery _contentDelivery;
    private readonly IServerTimeService _serverTimeService;
    private readonly IProcessFactory _processFactory;
    private readonly ILogger _logger;

    public ResultsReportingService(ISessionManagement sessionManagement, IMeasurementReportingService measurementReportingService, IFunctionalEventReportingService functionalEventReportingService, IPauseService pauseService, IContentDelivery contentDelivery, IServerTimeService serverTimeService, IProcessFactory processFactory, ILogger<ResultsReportingService> logger)
    {
      if (contentDelivery == null)
        throw new ArgumentNullException(nameof(contentDelivery));
      _sessionManagement = sessionManagement ?? throw new ArgumentNullException(nameof(sessionManagement));
      _measurementReportingService = measurementReportingService ?? throw new ArgumentNullException(nameof(measurementReportingService));
      _functionalEventReportingService = functionalEventReportingService ?? throw new ArgumentNullException(nameof(functionalEventReportingService));
      _pauseService = pauseService ?? throw new ArgumentNullException(nameof(pauseService));
      _contentDelivery = contentDelivery;
      _serverTimeService = serverTimeService ?? throw new ArgumentNullException(nameof(serverTimeService));
      _processFactory = processFactory ?? throw new ArgumentNullException(nameof(processFactory));
      _logger = logger ?? throw new ArgumentNullException(nameof(logger));

      // Starts the queue loop for the object's lifetime without awaiting it; only an exception
      // that escapes the loop reaches HandleTaskProcessException.
      ProcessTaskQueue().SafeFireAndForget(false, HandleTaskProcessException);
    }

    public void BeforeScriptStart(DateTime? endTime)
    {
      // Start time and heartbeat use the local UTC clock, while the deadline set below is compared
      // with server time.
      _scriptStartTime = DateTime.UtcNow;
      _scriptHeartbeatTimeStamp = DateTime.UtcNow;
      _logger.LogInformation($"Script started at server utc {_serverTimeService.GetCurrentTime():o}");
      if (endTime.HasValue)
      {
        _logger.LogInformation($"Script requested to end at max server utc {endTime.Value:o}");
      }
      _scriptMaxEndTime = endTime;

      //Reset because the object is reused
      _appFailureScreenshot = null;
      ScriptAbortInitiated = false;
    }

    public async Task AfterScriptEnd()
    {
      var startTime = DateTime.Now;
      var timeout = startTime.AddMinutes(5);
      // Only items still in the queue are counted, so a delegate already dequeued by
      // ProcessTaskQueue may still be sending when this loop ends.
      while (!AllResultsProcessed())
      {
        _logger.LogInformation("Waiting for reporting task to complete");
        await Task.Delay(1000);
        // The timeout uses local time. After 5 minutes the remaining items are dropped, which
        // empties the queue and ends the loop at the next check.
        if (timeout < DateTime.Now)
        {
          lock (_reportingTasks)
          {
            _logger.LogWarning($"The reporting tasks took too long to complete, we will ignore the last {_reportingTasks.Count} items");
            _reportingTasks.Clear();
          }
        }
      }

      // This runs only after the queue is empty, so queued error reports read the log before it is
      // cleared. KillAllProcessesStartedByScriptRunner must run before this point to see the
      // script's processes.
      lock (_scriptProcesses)
      {
        _scriptProcesses.Clear();
      }

      lock (_logBuilder)
      {
        _logBuilder.Clear();
      }

      _logger.LogInformation("Script results posting ended");
    }


    public bool ScriptIsUnResponsive
    {
      get
      {
        // For example, if the last log message came 121 seconds ago, this returns true.
        return DateTime.UtcNow - _scriptHeartbeatTimeStamp > _scriptResponsivenessTimeout;
      }
    }

    public bool ScriptAbortRequested
    {
      get
      {
        // True only once a deadline has been set and the current server time has moved past it.
        return _scriptMaxEndTime != null && _scriptMaxEndTime < _serverTimeService.GetCurrentTime();
      }
    }

    public bool ScriptAbortInitiated { get; set; }

    public void ReportScriptAbandoned(string error)
    {
      _logger.LogWarning("ReportScriptAbandoned '" + error + "'");
      lock (_reportingTasks)
      {
        _reportingTasks.Enqueue(async () =>
        {
          await _functionalEventReportingService.ReportAppExecutionAbandoned(Session, AppExecution, error);
        });
      }
    }

    public void ReportExecutionError(string error)
    {
      _logger.LogWarning("ReportExecutionError '" + error + "'");
      lock (_reportingTasks)
      {
        _reportingTasks.Enqueue(async () =>
        {
          // The log text and failure screenshot are read when the delegate runs, so log lines
          // added between this call and the upload are included.
          await _functionalEventReportingService.ReportApplicationError(Session, AppExecution, error, _logBuilder.ToString(), _appFailureScreenshot);
        });
      }
    }

    public void ReportNewEvent(string title, string description)
    {
      _logger.LogInformation("ReportNewEvent '" + title + "', '" + description + "'");
      lock (_reportingTasks)
      {
        _reportingTasks.Enqueue(async () =>
        {
          await _functionalEventReportingService.ReportScriptEvent(Session, AppExecution, title, description);
        });
      }
    }
    public void ReportNewMeasurement(string name, int value)
    {
      _logger.LogInformation($"ReportNewMeasurement '{name}', '{value}'");
      // Unlike the other reports, the measurement's timestamp is fixed here at call time, not when
      // the queued upload runs.
      var measurementResult = new MeasurementResult() { MeasurementId = name, Result = value, TimeStamp = _serverTimeService.GetCurrentTime() };

      lock (_reportingTasks)
      {
        _reportingTasks.Enqueue(async () =>
        {
          await _measurementReportingService.SendResultToServer(AppExecution, measurementResult);
        });
      }
    }

    public void ReportNewProcess(int processId, string processName, bool forceKillOnExit)
    {
      _logger.LogInformation($"ReportNewProcess '{processId}', '{processName}', '{forceKillOnExit}'");
      lock (_scriptProcesses)
      {
        _scriptProcesses.Add(new ScriptChildProcess(processId, processName, forceKillOnExit));
      }
    }

    public void ReportWaitCall(double secondsToWait, string waitingText)
    {
      _logger.LogInformation($"ReportWaitCall '{secondsToWait}', '{waitingText}'");
      // Only forwards the wait to the pause service, which ignores waits under 3 seconds.
      _pauseService.ShowPauseWindow(secondsToWait, waitingText);
    }


    public void ReportLogMessage(string messageText, LogLevel level)
    {
      // Every log message refreshes the heartbeat that ScriptIsUnResponsive checks.
      _scriptHeartbeatTimeStamp = DateTime.UtcNow;
      
      _logger.Log(level, $"[Script] '{messageText}', '{level}'");
      _logBuilder.AppendLine($"{_serverTimeService.GetCurrentTime():o} [{level}]: {messageText}");
    }

    public void TakeAppFailureScreenshot()
    {
      lock (this) //We dot want multiple threads to take this screenshot in paralel
      {
        // A failed capture leaves the field null, so a later call tries again; a successful one is
        // kept until BeforeScriptStart resets it.
        if (_appFailureScreenshot == null)
        {
          TryTakeScreenshot(out _appFailureScreenshot);
        }
      }
    }

    public void ReportScreenshotCall(string name)
    {
      _logger.LogInformation("ReportScreenshotCall '" + name + "'");
      if (!_sessionManagement.Schedule.PostAppStartScreenshots)
      {
        _logger.LogInformation("Screenshot reporting request is ignored.");
        return;
      }
      
      var testrunId = _sessionManagement.Session.SessionRequest.TestRunId;
      // A missing or empty test run id throws before any screenshot is taken.
      if ((testrunId ?? Guid.Empty) == Guid.Empty)
        throw new InvalidOperationException("Screenshot requested, but TestRunId was empty");

      // The capture happens now, on the caller's thread, and only the upload is queued; if the
      // capture fails, nothing is queued. A name "login" is uploaded as "screenshot-login.jpeg".
      if (TryTakeScreenshot(out var screenShotBytes))
      {
        lock (_reportingTasks)
        {
          _reportingTasks.Enqueue(async () =>
          {
            await _contentDelivery.PostScreenshot(_sessionManagement.Session.SessionRequest.TestRunId.Value, _sessionManagement.CurrentAppExecution, name, screenShotBytes, "screenshot-" + name + ".jpeg");
          });
        }
      }
    }

    public DownloadResult DownloadKnownFile(string relativeUrnPart, string destinationPath, bool overwrite)
    {
      // Deleting first keeps an old copy from passing the existence check at the end.
      if (overwrite && File.Exists(destinationPath))
      {
        File.Delete(destinationPath);
      }

      var downloadIsComplete = false;
      Exception exception = null;
      // ContinueWith without options runs however the download ends, so the flag is set after a
      // failure too, and the file check below then decides the result.
      DownloadFile(relativeUrnPart, destinationPath).ContinueWith(o => downloadIsComplete = true, TaskScheduler.Default)
                                .SafeFireAndForget(false, ex => { exception = ex; });


      // Blocks the caller, polling once a second. Each "Downloading..." line also refreshes the
      // heartbeat, so a long download does not make the script look unresponsive.
      while (!downloadIsComplete && exception == null)
      {
        ReportLogMessage("Downloading...", LogLevel.Information);
        Thread.Sleep(1000);
      }

      if (exception != null)
        return DownloadResult.CreateError(exception.Message);

      if (!File.Exists(destinationPath))
      {
        return DownloadResult.CreateError("The file could not be downloaded");
      }

      return DownloadResult.SuccessResult;
    }



    private async Task DownloadFile(string relativeUrnPart, string destinationPath)
    {
      // Turns colons into slashes and drops one leading slash, so ":docs:a.txt" becomes
      // "docs/a.txt".
      var folder = relativeUrnPart.Replace(":", "/");
      if (folder.StartsWith("/"))
      {
        folder = folder.Substring(1);
      }

      await _contentDelivery.DownloadStaticFile(folder, destinationPath);
    }

    private async Task ProcessTaskQueue()
    {
      while (true)
      {
        Func<Task> curTask = null;
        lock (_reportingTasks)
        {
          // The delegate is dequeued under the lock but run outside it, so reporting methods can
          // keep enqueuing while an upload is awaited.
          curTask = _reportingTasks.Count > 0 ? _reportingTasks.Dequeue() : null;
        }

        if (curTask != null)
        {
          try
          {
            _logger.LogInformation("Processing next result task");
            await curTask();
          }
          catch (Exception ex)
          {
            // A failing report is logged and dropped, and the loop goes on with the next item.
            _logger.LogWarning(ex, "An error occurred while reporting a result to the server: " + ex.Message);
          }
          await Task.Delay(100); // Force task switch
        }
        else
          await Task.Delay(500); // If the queue is empty, wait for a longer interval for a next
      }
      // ReSharper disable once FunctionNeverReturns
    }

    private void HandleTaskProcessException(Exception ex)
    {
      _logger.LogError(ex, "An error occurred in the result processing task: " + ex.Message);
    }

    public void KillAllProcessesStartedByScriptRunner()
    {
      ScriptChildProcess[] processesStartedByScript;
      lock (_scriptProcesses)
      {
        // Copying under the lock lets the kill loop run without holding it.
        processesStartedByScript = _scriptProcesses.ToArray();
      }

      foreach (var child in processesStartedByScript)
      {
        // Processes registered without forceKillOnExit are only logged, whether or not they are
        // still running.
        if (!child.ForceKillOnExit)
        { // Only report the running process.
          _logger.LogWarning("The process " + child.Name + " was still running after the script runner completed. It will not be killed");
          continue;
        }

        var process = _processFactory.Attach(child.ProcessId);

        if (IsHangingProcess(process, child))
        {
          _logger.LogWarning("The process " + child.Name + " was still running after the script completed, it will be killed");
          process.StopProcessAndAllChildren();
          ReportKilledProcesses(process);
        }
        else
        {
          _logger.LogInformation("The process " + child.Name + " was not running after the script completed");
        }
      }
    }

    private bool IsHangingProcess(IChildProcessWrapper process, ScriptChildProcess child)
    {
      // The name and creation time must match as well, so a process ID now held by a process with
      // another name, or one started before the script, is left alone. A null creation time makes
      // the comparison false, and that process is skipped.
      return !process.ProcessHasExited &&
             process.ProcessName == child.Name &&
             process.CreationTime?.ToUniversalTime() > _scriptStartTime;
    }

    private void ReportKilledProcesses(IChildProcessWrapper childProcess)
    {
      foreach (var processName in childProcess.ForceKilledProcesses)
      {
        _logger.LogWarning(TextResources.Execution.ProcessRunningAfterScriptEndedWithTermination(processName));
      }
      foreach (var processName in childProcess.OrphanedProcesses)
      {
        _logger.LogWarning(TextResources.Execution.ProcessRunningAfterScriptEndedWithoutTermination(processName));
      }
    }

    // Private method ======================================================================
    private bool TryTakeScreenshot(out byte[] screenshotBytes)
    {
      // Any capture or encoding failure is logged, and the method returns false with null bytes
      // instead of throwing.
      var screenshotTaken = false;
      screenshotBytes = null;
      try
      {
        var screenshot = DisplayHelper.TakeScreenShot();
        screenshotBytes = screenshot.GetJPegBytes(50);
        screenshotTaken = true;
      }
      catch (Exception ex)
      {
        _logger.LogWarning(ex, "The engine encountered an error while taking a screenshot: " + ex.Message);
      }
      return screenshotTaken;
    }

    private bool AllResultsProcessed()
    {
      lock (_reportingTasks)
      {
        return _reportingTasks.Count == 0;
      }
    }
  }
}
