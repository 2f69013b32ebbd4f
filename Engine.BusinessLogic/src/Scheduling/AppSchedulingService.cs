/*
 * Loads the schedule for the current session, runs its enabled applications in order through the
 * script sandbox in repeated batches, and ends the session when it finishes. The schedule is built
 * from one of three sources chosen by the session's test type. It is reloaded after every batch,
 * so the app list, the wait and the enabled flag can change while the session runs. Progress
 * counters on the view model and the pause service are updated around each app and each batch. The
 * cache of fetched applications is kept for the life of the service. RunScheduledApplications is
 * the entry point, and the other methods hang off it.
 */
using Engine.BusinessLogic.Pause;
using Engine.BusinessLogic.ProgressViewModel;
using Engine.BusinessLogic.SessionManagement;
using Engine.Resources;
using Engine.ScriptRunner.Execution;
using Engine.ScriptRunner.Exceptions;
using Engine.ScriptSandbox.ScriptRunning;
using SeldaFen.Applications.Clients.Applications;
using SeldaFen.Applications.Applications;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Threading.Tasks;
using SeldaFen.Environments.Clients.Schedules;
using SeldaFen.Environments.Clients.Schedules.ScriptConfigurations;
using SeldaFen.Environments.Clients.TestRuns;
using SeldaFen.Environments.Extensions;
using SeldaFen.LoadTests.Contract;
using SeldaFen.LoadTests.Contract.TestRuns;

namespace Engine.BusinessLogic.Scheduling
{
    public class AppSchedulingService : IAppSchedulingService
    {
        private readonly ILogger<AppSchedulingService> _logger;
        private readonly ISchedulesClient _schedulesClient;
        private readonly IScriptConfigurationsClient _scriptConfigurationsClient;
        private readonly ISessionManagement _sessionManagement;
        private readonly IApplicationsClient _applicationClient;
        private readonly IScriptSandboxRunner _scriptSandboxRunner;
        private readonly IProgressViewModel _progressViewModel;
        private readonly SeldaFen.LoadTests.Contract.ITestRunService _testRunClient;
        private readonly IPauseService _pauseService;
        private readonly ITestRunsClient _appTestRunsClient;
        /// <summary>
        /// Sentinel repeat count meaning "no limit": the batch loop keeps running while RepeatCount
        /// equals ushort.MaxValue, and Wait leaves out the "/total" part when TotalRepeats has this
        /// value. Load-test schedules are given this count.
        /// </summary>
        public const ushort Infinite = ushort.MaxValue;

        /// <summary>
        /// Applications already fetched, keyed by app id, so each batch after the first does not
        /// fetch them again. Ids for which the client returned null are not stored, so they are
        /// looked up again in every batch.
        /// </summary>
        private readonly Dictionary<Guid, Application> _applicationsLookup =
            new Dictionary<Guid, Application>();

        public AppSchedulingService(ILogger<AppSchedulingService> logger, 
            ISchedulesClient schedulesClient,
            IScriptConfigurationsClient scriptConfigurationsClient,
            ISessionManagement sessionManagement, 
            IApplicationsClient applicationClient,
            IScriptSandboxRunner scriptSandboxRunner, 
            IProgressViewModel progressViewModel,
            ITestRunService testRunClient,
            IPauseService pauseService,
            ITestRunsClient appTestRunsClient)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _schedulesClient = schedulesClient ?? throw new ArgumentNullException(nameof(schedulesClient));
            _scriptConfigurationsClient = scriptConfigurationsClient ??
                                          throw new ArgumentNullException(nameof(scriptConfigurationsClient));
            _sessionManagement = sessionManagement ?? throw new ArgumentNullException(nameof(sessionManagement));
            _applicationClient = applicationClient ?? throw new ArgumentNullException(nameof(applicationClient));
            _scriptSandboxRunner = scriptSandboxRunner ?? throw new ArgumentNullException(nameof(scriptSandboxRunner));
            _progressViewModel = progressViewModel ?? throw new ArgumentNullException(nameof(progressViewModel));
            _testRunClient = testRunClient ?? throw new ArgumentNullException(nameof(testRunClient));
            _pauseService = pauseService ?? throw new ArgumentNullException(nameof(pauseService));
            _appTestRunsClient = appTestRunsClient ?? throw new ArgumentNullException(nameof(appTestRunsClient));
        }

        /// <summary>
        /// The session is shut down in every case. The second shutdown argument is true only when
        /// ExecuteSchedule returns normally. An InvalidSessionException is logged as a warning and
        /// not rethrown. Any other exception is rethrown after the shutdown call.
        /// </summary>
        public async Task RunScheduledApplications()
        {
            bool mustEndSession = true;

            try
            {
                await ExecuteSchedule();
            }
            catch (InvalidSessionException exception)
            {
                mustEndSession = false;
                _logger.LogWarning(TextResources.Scheduling.IgnoreIncorrectSessionStateDuringShutDown(exception.Message));
            }
            catch
            {
                mustEndSession = false;
                throw;
            }
            finally
            {
                // A finally block runs this on success and on both catch paths, so shutdown
                // happens even after a rethrow.
                await _sessionManagement.ShutdownSeldaFenSession(true, mustEndSession);
            }
        }

        private async Task ExecuteSchedule()
        {
            // Loading the schedule also sets TotalRepeats and TotalActions on the view model,
            // through UpdateViewModelFromSchedule.
            var schedule = await LoadAppSchedule(_sessionManagement.Session.ScheduleId);
            _sessionManagement.Schedule = schedule;

            // RepeatNumber is 1-based and compared with <= RepeatCount. For example, with
            // RepeatCount 3 batches run at 1, 2 and 3, and the loop stops when the number reaches
            // 4.
            _progressViewModel.RepeatNumber = 1;

            _pauseService.ShowPauseButton();

            if (!schedule.IsEnabled)
            {
                _logger.LogWarning("The schedule is disabled.");
            }

            // The loop continues only while all three hold: the schedule is enabled, the repeat
            // limit is not reached (or is infinite), and the session still runs. A disabled
            // schedule skips straight to hiding the pause button.
            while (schedule.IsEnabled &&
                   (_progressViewModel.RepeatNumber <= schedule.RepeatCount ||
                    schedule.RepeatCount == ushort.MaxValue) &&
                   _sessionManagement.IsSessionRunning)
            {
                await RunScripts(schedule.ApplicationIds, schedule.EndOfLoadTestUtc);

                // If the session stopped during the batch, there is no wait, no reload and no
                // pause check, and the loop condition then ends the run.
                if (_sessionManagement.IsSessionRunning)
                {
                    Wait(schedule.WaitAfterBatch, "after batch");
                    _progressViewModel.RepeatNumber++;

                    // Reloading picks up schedule changes for the next batch. For a load test,
                    // IsEnabled turns false once the test run is Completed. For an application
                    // test, it is false once the state is no longer Created, so the loop ends.
                    schedule = await LoadAppSchedule(_sessionManagement.Session.ScheduleId);

                    _pauseService.CheckIfPausedAndWait();
                }
            }
            _pauseService.HidePauseButton();

            SetProgressToExiting();
        }

        /// <summary>
        /// ActionNumber is reset, then raised once for each app actually run. After the load-test
        /// end time has passed, WaitIndefinitely is called for each remaining app instead of
        /// running it. The loop breaks as soon as the session is no longer running.
        /// </summary>
        private async Task RunScripts(Guid[] appIds, DateTime? endOfLoadTest)
        {
            _progressViewModel.ActionNumber = 0;
            _pauseService.CheckIfPausedAndWait();

            foreach (var appId in appIds)
            {
                // This compares against UtcNow because EndOfLoadTestUtc is computed from the test
                // run's start time. With no end time (continuous and application tests), every app
                // runs.
                if (endOfLoadTest.HasValue && endOfLoadTest.Value < DateTime.UtcNow)
                {
                    _pauseService.WaitIndefinitely("Load test ended", "Load test ended...");
                }
                else
                {
                    _progressViewModel.ActionNumber++;
                    await ExecuteApp(appId, endOfLoadTest);

                    _pauseService.CheckIfPausedAndWait();
                }

                if (!_sessionManagement.IsSessionRunning)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// The wait blocks the calling thread with Thread.Sleep, one second per step, and counts
        /// the display down. For example, 3 shows 3, 2 and 1 seconds left. A value of zero or less
        /// skips the loop, but the wait display and time are still cleared.
        /// </summary>
        private void Wait(int timeInSeconds, string stepName)
        {
            int secondsLeft = timeInSeconds;

            // A TotalRepeats of ushort.MaxValue means an infinite schedule, so only the current
            // run number is shown, not "n/total".
            _progressViewModel.WaitDisplay = _progressViewModel.TotalRepeats == ushort.MaxValue ? $"Waiting after application run {_progressViewModel.RepeatNumber}" : $"Waiting after application run {_progressViewModel.RepeatNumber}/{_progressViewModel.TotalRepeats}";


            while (secondsLeft > 0)
            {
                _logger.LogTrace(TextResources.Scheduling.WaitingDuringStep(timeInSeconds, stepName));

                SetWaitingProgress(TextResources.Scheduling.PauseDuringStep(stepName), secondsLeft);
                Thread.Sleep(TimeSpan.FromSeconds(1));
                --secondsLeft;
            }
            _progressViewModel.WaitDisplay = null;
            _progressViewModel.WaitTime = TimeSpan.FromSeconds(0);
        }

        private void SetWaitingProgress(string text, int secondsLeft)
        {
            _progressViewModel.WaitTime = TimeSpan.FromSeconds(secondsLeft);
            _progressViewModel.CurrentAction = text;
        }

        /// <summary>
        /// The application is resolved from the cache or from the client. If it no longer exists,
        /// the app is skipped with a warning and without starting an execution. The script runs
        /// only if the session management returns a non-empty execution id.
        /// </summary>
        private async Task ExecuteApp(Guid appId, DateTime? endTime)
        {
            Application application;

            if (!_applicationsLookup.ContainsKey(appId))
            {
                application = await _applicationClient.GetApplicationById(appId);

                if (application == null)
                {
                    _logger.LogWarning($"Application {appId} does not exist anymore, ignoring");
                    return;
                }

                _applicationsLookup[appId] = application;
            }
            else
            {
                application = _applicationsLookup[appId];
            }


            _progressViewModel.CurrentAction = application.Name;

            var appExecutionId = await _sessionManagement.StartAppExecution(appId, appId);
            
            // Guid.Empty means no execution was started. In that case the script, the result
            // reporting and the three-second exit pause are all skipped.
            if (appExecutionId != Guid.Empty)
            {
                var scriptResult = await _scriptSandboxRunner.RunScript(appId, _sessionManagement.Session.EnvironmentId, _sessionManagement.Session.AccountId, endTime, _sessionManagement.Session.EnvironmentProperties);

                // Ended reports success and EndedWithErrors reports failure. Abandoned and unknown
                // results are only logged, so no success or failure is reported for them.
                switch (scriptResult)
                {
                    case ScriptResult.Ended:
                        await _sessionManagement.OnAppExecutionSucceeded();
                        break;
                    case ScriptResult.Abandoned:
                        _logger.LogWarning("Script execution was abandoned");
                        break;
                    case ScriptResult.EndedWithErrors:
                        await _sessionManagement.OnAppExecutionFailed();
                        break;
                    default:
                        _logger.LogWarning($"Unexpected script result: '{scriptResult}'");
                        break;
                }

                _progressViewModel.CurrentAction = $"{application.Name} exit";
                // The "<name> exit" text stays visible for three seconds before the next app
                // starts.
                await Task.Delay(3000);
            }
        }

        /// <summary>
        /// Builds the source Schedule and script configurations for the session's test type.
        /// Unknown types throw ArgumentException. The load start time and the screenshot flag keep
        /// their defaults (null and false) unless the load branch or the application branch sets
        /// them.
        /// </summary>
        private async Task<AppSchedule> LoadAppSchedule(Guid scheduleId)
        {
            SeldaFen.Environments.Schedules.ScriptConfigurations.ScriptConfiguration[] scriptConfigurations;
            SeldaFen.Environments.Schedules.Schedule schedule;
            DateTime? loadTestStartTime = null;
            bool postAppStartScreenShots = false;
            switch (_sessionManagement.Session.SessionRequest.TestType)
            {
                case SeldaFen.SessionRequests.Dtos.Requests.TestTypes.Continuous:
                {
                    // Continuous tests read the stored schedule and its script configurations
                    // directly by schedule id.
                    schedule = await _schedulesClient.GetById(scheduleId).ConfigureAwait(false);
                    scriptConfigurations = await _scriptConfigurationsClient.GetAllByScheduleId(scheduleId).ConfigureAwait(false);
                }
                    break;
                case SeldaFen.SessionRequests.Dtos.Requests.TestTypes.Load:
                {
                    // Load and application tests are driven by a test run, so a missing TestRunId
                    // is an error and nothing is loaded.
                    if (!_sessionManagement.Session.SessionRequest.TestRunId.HasValue)
                    {
                        throw new Exception(
                            "TestRunId was not set for a session request, created for a load test environment");
                    }

                    var testRun = await _testRunClient.Get(_sessionManagement.Session.SessionRequest.TestRunId.Value,
                        TestRunIncludeOptions.All, CancellationToken.None).ConfigureAwait(false);

                    if (testRun == null)
                    {
                        throw new ArgumentNullException(nameof(testRun));
                    }

                    // The load-test schedule repeats without limit (Infinite) and stays enabled
                    // until the test run is Completed. The end time derived from ramp-up and
                    // duration stops the app runs.
                    schedule = new SeldaFen.Environments.Schedules.Schedule
                                            {
                                                EnvironmentId = testRun.Environment.Id,
                                                IsEnabled = testRun.State != SeldaFen.LoadTests.Contract.TestState.Completed,
                                                IsRepeatEnabled = true,
                                                IsWaitBeforeRepeatEnabled = true,
                                                NumberOfSessions = testRun.Environment.Schedule.NumberOfSessions,
                                                RampUpDurationInMinutes = testRun.Environment.Schedule.RampUpDurationInMinutes,
                                                RepeatCount = Infinite,
                                                ScheduleId = testRun.Environment.Schedule.Id,
                                                ScheduleType = SeldaFen.Environments.Schedules.ScheduleTypes.ConcurrentSessions,
                                                TestDurationInMinutes = testRun.Environment.Schedule.TestDurationInMinutes,
                                                WaitBeforeRepeat = testRun.Environment.Schedule.WaitBeforeRepeatInSeconds
                                            };

                    // Schedule actions are run in ascending Order, and every one is marked
                    // enabled, so none is filtered out later.
                    scriptConfigurations = testRun.Environment.Schedule.ScheduleActions
                        .OrderBy(action => action.Order)
                        .Select(action => new SeldaFen.Environments.Schedules.ScriptConfigurations.ScriptConfiguration
                                            {
                                                AppId = action.AppId,
                                                IsEnabled = true,
                                            })
                        .ToArray();
                    // The test run's start time is used by CreateAppSchedule to compute
                    // EndOfLoadTestUtc.
                    loadTestStartTime = testRun.Started;
                }
                    break;
                case SeldaFen.SessionRequests.Dtos.Requests.TestTypes.Application:
                {
                    if (!_sessionManagement.Session.SessionRequest.TestRunId.HasValue)
                    {
                        throw new Exception("TestRunId was not set for a session request, created for an application test environment");
                    }

                    var appTestRun = await _appTestRunsClient.GetTestRunById(_sessionManagement.Session.SessionRequest.TestRunId.Value, SeldaFen.Environments.TestRuns.TestRunIncludeOptions.Environment).ConfigureAwait(false);
                    // An application test runs once in a single session (repeat and wait are
                    // disabled) and only while the test run is still in the Created state. The
                    // connector decides between the desktop and the plain application-test
                    // schedule type.
                    schedule = new SeldaFen.Environments.Schedules.Schedule()
                                            {
                                                EnvironmentId = appTestRun.Environment.EnvironmentId,
                                                ScheduleId = appTestRun.Environment.Schedule.ScheduleId,
                                                IsEnabled = appTestRun.State == SeldaFen.Environments.TestRuns.TestState.Created,
                                                RestartOnComplete = appTestRun.Environment.Schedule.RestartOnComplete,
                                                IsRepeatEnabled = false,
                                                IsWaitBeforeRepeatEnabled = false,
                                                NumberOfSessions = 1,
                                                RepeatCount = 1,
                                                ScheduleType = appTestRun.Environment.Connector.ConnectorId.NeedsDesktopSchedule() ? SeldaFen.Environments.Schedules.ScheduleTypes.DesktopApplicationTest : SeldaFen.Environments.Schedules.ScheduleTypes.ApplicationTest
                                            };
                    scriptConfigurations = appTestRun.Environment.ScriptConfigurations;
                    // Only application tests can turn on post-start screenshots. The other
                    // branches leave the value false.
                    postAppStartScreenShots = appTestRun.Environment.Schedule.IncludeSuccessfulApplications;
                }
                    break;
                default:
                    throw new ArgumentException("Not supported test type");
            }
            var appSchedule = CreateAppSchedule(schedule, scriptConfigurations, loadTestStartTime, postAppStartScreenShots);

            UpdateViewModelFromSchedule(appSchedule);

            return appSchedule;
        }

        /// <summary>
        /// Converts to the runtime schedule. Disabled script configurations are dropped.
        /// RepeatCount is forced to 1 when repeating is off, and the wait to 0 when waiting is off.
        /// The end time is start plus ramp-up plus duration: a start of 10:00 with 5 and 30 minutes
        /// gives 10:35. It is null when there is no start time.
        /// </summary>
        private static AppSchedule CreateAppSchedule(SeldaFen.Environments.Schedules.Schedule schedule, SeldaFen.Environments.Schedules.ScriptConfigurations.ScriptConfiguration[] scriptConfigurations, DateTime? loadTestStartTime, bool postAppStartScreenshots)
        {
            if (schedule == null)
            {
                throw new ArgumentNullException(nameof(schedule));
            }

            if (scriptConfigurations == null)
            {
                throw new ArgumentNullException(nameof(scriptConfigurations));
            }

            return new AppSchedule
            {
                IsEnabled = schedule.IsEnabled,
                ScheduleId = schedule.ScheduleId,
                ApplicationIds = scriptConfigurations
                    .Where(sc => sc.IsEnabled)
                    .Select(x => x.AppId)
                    .ToArray(),
                RepeatCount = schedule.IsRepeatEnabled ? schedule.RepeatCount : 1,
                WaitAfterBatch = schedule.IsWaitBeforeRepeatEnabled ? schedule.WaitBeforeRepeat : 0,
                RestartAfterCompletion = schedule.RestartOnComplete,
                EndOfLoadTestUtc = loadTestStartTime?.AddMinutes(schedule.RampUpDurationInMinutes + schedule.TestDurationInMinutes),
                PostAppStartScreenshots = postAppStartScreenshots
            };
        }

        /// <summary>
        /// Zeroes every counter and shows the exiting text once the batch loop ends, whether by
        /// repeat limit, disabled schedule or stopped session.
        /// </summary>
        private void SetProgressToExiting()
        {
            _progressViewModel.ActionNumber = 0;
            _progressViewModel.TotalActions = 0;
            _progressViewModel.TotalRepeats = 0;
            _progressViewModel.RepeatNumber = 0;
            _progressViewModel.CurrentAction = TextResources.Scheduling.Exiting();
        }

        /// <summary>
        /// TotalActions counts only the enabled app ids, matching the number of ActionNumber steps
        /// a full batch can reach.
        /// </summary>
        private void UpdateViewModelFromSchedule(AppSchedule schedule)
        {
            _progressViewModel.TotalRepeats = schedule.RepeatCount;
            _progressViewModel.TotalActions = schedule.ApplicationIds.Length;
        }
    }
}
