/*
 * Drives the pause and script-wait parts of the progress view model and reports pause and resume
 * events. OnPause starts a timer that logs the paused state every 30 seconds and sends a paused
 * event. OnResume disposes that timer and sends a resumed event. Both reports run without being
 * awaited, and any failure is logged as a warning. CheckIfPausedAndWait blocks its caller while
 * the view model is paused, and ShowPauseWindow runs a one-second countdown for a wait a script
 * asks for.
 */
using System;
using System.Threading;
using Engine.BusinessLogic.ProgressViewModel;
using Engine.BusinessLogic.Results;
using Engine.BusinessLogic.Values;
using MideZa.Core.Extensions.Tasks;
using Microsoft.Extensions.Logging;

namespace Engine.BusinessLogic.Pause
{
  public class PauseService:IPauseService
  {
    private readonly IFunctionalEventReportingService _functionalEventReportingService;
    private readonly ILogger<PauseService> _logger;
    private readonly IProgressViewModel _progressViewModel;
    private Timer _logTimer;
    private Timer _scriptWaitTimer;
    private int _secondsLeftInScriptWait;


    public PauseService(IFunctionalEventReportingService functionalEventReportingService, ILogger<PauseService> logger, IProgressViewModel progressViewModel)
    {
      _functionalEventReportingService = functionalEventReportingService ?? throw new ArgumentNullException(nameof(functionalEventReportingService));
      _logger = logger ?? throw new ArgumentNullException(nameof(logger));
      _progressViewModel = progressViewModel ?? throw new ArgumentNullException(nameof(progressViewModel));
    }


    /// <summary>
    /// Makes pause available for app execution
    /// </summary>
    public void ShowPauseButton()
    {
      _progressViewModel.ShowPauseButton?.Invoke(true);
    }

    /// <summary>
    /// Makes pause no longer available after app execution
    /// </summary>
    public void HidePauseButton()
    {
      _progressViewModel.ShowPauseButton?.Invoke(false);
    }

    public void OnPause(IDiscoveredSession session)
    {
      // A due time of zero writes the first paused log line at once, before the 30-second repeats.
      _logTimer = new Timer(OnTimer, null, TimeSpan.Zero, TimeSpan.FromSeconds(30));
      // The action text is set only when no wait caption is currently shown.
      if (_progressViewModel.WaitDisplay == null)
      {
        _progressViewModel.CurrentAction = "Pausing, finishing app...";
      }

      _functionalEventReportingService.ReportEnginePaused(session).SafeFireAndForget(false, OnReportFunctionalEventReportingError);
    }

    public void OnResume(IDiscoveredSession session)
    {
      _logTimer?.Dispose();
      _logTimer = null;

      _functionalEventReportingService.ReportEngineResumed(session).SafeFireAndForget(false, OnReportFunctionalEventReportingError);
    }


    /// <summary>
    /// Shows the pause window for a wait requested by a script
    /// </summary>
    public void ShowPauseWindow(double waitTime, string waitText)
    {
      // Waits shorter than 3 seconds show no countdown at all.
      if (waitTime < 3)
      {
        return;
      }

      // Fractions are truncated and very large values are clamped, so 7.8 becomes 7 and 1e12
      // becomes int.MaxValue.
      _secondsLeftInScriptWait = waitTime < int.MaxValue ? (int)waitTime : int.MaxValue;
      // The timer fires immediately. For a 5-second wait the first tick already shows 4, and the
      // fifth tick, about 4 seconds later, reaches 0, disposes the timer and clears the caption.
      _scriptWaitTimer = new Timer(OnScriptWait, null, TimeSpan.Zero, TimeSpan.FromSeconds(1));
      _progressViewModel.WaitDisplay = waitText;
      _progressViewModel.WaitTime = TimeSpan.FromSeconds(_secondsLeftInScriptWait);
    }

    private void OnScriptWait(object state)
    {
      _secondsLeftInScriptWait--;
      _progressViewModel.WaitTime = TimeSpan.FromSeconds(_secondsLeftInScriptWait);
      if (_secondsLeftInScriptWait <= 0)
      {
        _scriptWaitTimer?.Dispose();
        _scriptWaitTimer = null;
        _progressViewModel.WaitDisplay = null;
      }
    }

    public void CheckIfPausedAndWait()
    {
      //When not paused automatically, if it IS paused, wait until we can continue
      if (_progressViewModel.IsPaused)
      {
        _progressViewModel.WaitDisplay = "Paused";
        _progressViewModel.CurrentAction = "Paused";
        // Polls every 200 ms; this returns only after IsPaused is set to false from another
        // thread.
        while (_progressViewModel.IsPaused)
        {
          //If there is a pause we will wait for any delay
          Thread.Sleep(200);
        }
        _progressViewModel.WaitDisplay = null;
      }
    }

    /// <summary>
    /// Never returns: it shows the given texts with a zero wait time, then blocks the calling
    /// thread forever, sleeping 2 seconds at a time.
    /// </summary>
    public void WaitIndefinitely(string waitAction, string waitCaptionInPopup)
    {
      _progressViewModel.CurrentAction = waitAction;
      _progressViewModel.WaitDisplay = waitCaptionInPopup;
      _progressViewModel.WaitTime = TimeSpan.Zero;

      while (true)
      {
        Thread.Sleep(2000);
      }
    }

    private void OnTimer(object e)
    {
      _logger.LogInformation(Resources.TextResources.Execution.EnginePaused());
    }

    private void OnReportFunctionalEventReportingError(Exception obj)
    {
      _logger.LogWarning(obj, "Err");
    }
  }
}
