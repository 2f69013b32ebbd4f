/*
 * Turns an environment name or id into a desktop session request. CreateDesktopSession resolves
 * the environment, records its name on the progress view, then branches on the schedule type.
 * Application-test schedules first create a test run and request an Application session tied to
 * it, desktop schedules request a Continuous session with no test run, and any other type throws.
 * The request carries properties mapped from the current Windows session, and the returned request
 * id is wrapped in a DiscoveredSession. Failures while preparing a test run go through Exit, which
 * logs, shows the error and restarts or ends the Windows session.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Engine.BusinessLogic.ProgressViewModel;
using Engine.BusinessLogic.Results;
using Engine.BusinessLogic.Values;
using Engine.OS.Win32.WindowsSession;
using SeldaFen.Environments.Clients.Environments;
using SeldaFen.Environments.Clients.TestRuns;
using SeldaFen.Environments.Environments;
using SeldaFen.Environments.Schedules;
using SeldaFen.SessionRequests.Clients.Requests;
using SeldaFen.SessionRequests.Dtos.Requests;
using Microsoft.Extensions.Logging;
using SeldaFen.Environments.TestRuns;
using SeldaFen.FunctionalEvents;
using MideZa.Core.Storage;
using Environment = SeldaFen.Environments.Environments.Environment;

namespace Engine.BusinessLogic.SessionManagement
{
    public class DesktopSessionService : IDesktopSessionService
    {
        private readonly IWindowsSession _windowsSession;
        private readonly IWindowsSessionToSessionPropertiesMapper _windowsSessionToSessionPropertiesMapper;
        private readonly IEnvironmentsClient _environmentsService;
        private readonly IProgressViewModel _progressViewModel;
        private readonly IFunctionalEventReportingService _functionalEventReportingService;
        private readonly ISessionRequestsService _sessionRequestsService;
        private readonly ITestRunsClient _appTestRunsClient;
        private readonly ILogger<DesktopSessionService> _logger;

        /// <summary>
        /// Every dependency is required; a null one throws ArgumentNullException naming the
        /// parameter, so none of the fields is null afterwards.
        /// </summary>
        public DesktopSessionService(IWindowsSession windowsSession,
            IWindowsSessionToSessionPropertiesMapper windowsSessionToSessionPropertiesMapper,
            IEnvironmentsClient environmentsService, IProgressViewModel progressViewModel,
            IFunctionalEventReportingService functionalEventReportingService,
            ISessionRequestsService sessionRequestsService,
            ITestRunsClient appTestRunsClient,
            ILogger<DesktopSessionService> logger)
        {
            if (windowsSession == null)
                throw new ArgumentNullException(nameof(windowsSession));
            if (windowsSessionToSessionPropertiesMapper == null)
                throw new ArgumentNullException(nameof(windowsSessionToSessionPropertiesMapper));
            if (environmentsService == null)
                throw new ArgumentNullException(nameof(environmentsService));
            if (progressViewModel == null)
                throw new ArgumentNullException(nameof(progressViewModel));
            if (functionalEventReportingService == null)
                throw new ArgumentNullException(nameof(functionalEventReportingService));
            if (sessionRequestsService == null)
                throw new ArgumentNullException(nameof(sessionRequestsService));
            if (appTestRunsClient == null)
                throw new ArgumentNullException(nameof(appTestRunsClient));
            if (logger == null)
                throw new ArgumentNullException(nameof(logger));

            _windowsSession = windowsSession;
            _windowsSessionToSessionPropertiesMapper = windowsSessionToSessionPropertiesMapper;
            _environmentsService = environmentsService;
            _progressViewModel = progressViewModel;
            _functionalEventReportingService = functionalEventReportingService;
            _sessionRequestsService = sessionRequestsService;
            _appTestRunsClient = appTestRunsClient;
            _logger = logger;
        }

        /// <summary>
        /// Accepts either a GUID string or an environment name. An unknown environment is reported
        /// as a session discovery error before the exception is thrown, so the failure appears in
        /// functional events as well as to the caller.
        /// </summary>
        public async Task<DiscoveredSession> CreateDesktopSession(string environmentString)
        {
            var environment = await GetEnvironmentByNameOrId(environmentString);
            if (environment == null)
            {
                var errorString = Resources.TextResources.SessionManagement.EnvironmentCannotBeFound(environmentString);
                await _functionalEventReportingService.ReportSessionDiscoveryError(_ => errorString, FunctionalEventTypes.SessionDiscoveryError);
                throw new Exception(errorString);
            }
            _progressViewModel.EnvironmentName = environment.Name;

            // The schedule type alone picks the session kind: an ApplicationTest schedule yields
            // TestTypes.Application with the new test run id, while Desktop yields
            // TestTypes.Continuous with a null test run id.
            if (environment.Schedule.ScheduleType == ScheduleTypes.ApplicationTest)
            {
                var testRunId = await CreateTestRun(environment)
                    .ConfigureAwait(false);
                // Guid.Empty is how CreateTestRun signals that it has already called Exit, either
                // because a run exists or because creation failed; if Exit returns, this throw
                // keeps the session from being requested.
                if (testRunId == Guid.Empty)
                    throw new InvalidOperationException("Test run could not be created for the application test.");

                return await CreateSessionRequest(environment, TestTypes.Application, testRunId)
                    .ConfigureAwait(false);
            }

            if (environment.Schedule.ScheduleType == ScheduleTypes.Desktop)
            {
                return await CreateSessionRequest(environment, TestTypes.Continuous, null)
                   .ConfigureAwait(false);
            }

            throw new InvalidOperationException($"Schedule type '{environment.Schedule.ScheduleType}' is not a supported desktop type");
        }
        private async Task<Guid> CreateTestRun(Environment environment)
        {
            // Looks up runs of this environment in the Created or TestRunEnded state, sorted by
            // creation time ascending with a page size of int.MaxValue; only whether any item came
            // back is used.
            var runningTestRuns = await _appTestRunsClient.GetTestRuns(new[] { TestState.Created, TestState.TestRunEnded },
                environment.EnvironmentId,
                paginationOptions: SeldaFen.Environments.PaginationOptions.Create(TestRunSortKey.Created, SortOrder.Ascending, int.MaxValue),
                includeOptions: TestRunIncludeOptions.None)
                .ConfigureAwait(false);

            // Any such run blocks a new one: the error is shown and the Windows session is
            // restarted or ended according to the schedule's RestartOnComplete flag.
            if (runningTestRuns.Items.Any())
            {
                var message = "Application test for this environment is already running.";
                Exit(message, environment.Schedule.RestartOnComplete);
                return Guid.Empty;
            }
            
            var newTestRun = new NewTestRun
            {
                EnvironmentId = environment.EnvironmentId,
                Comment = string.Empty
            };

            try
            {
                var testRun = await _appTestRunsClient.Create(newTestRun)
                    .ConfigureAwait(false);

                return testRun.TestRunId;
            }
            catch (Exception e)
            {
                // A failing create call is logged with its exception and handled like an existing
                // run, so this method returns Guid.Empty instead of throwing for it.
                var message = $"Error while creating test run: {e.Message}";
                _logger.LogError(e, message);
                Exit(message, environment.Schedule.RestartOnComplete);
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Builds the request without a launcher, with session properties mapped from the current
        /// Windows session, sends it for the environment's id and wraps the response's request id.
        /// </summary>
        private async Task<DiscoveredSession> CreateSessionRequest(
            Environment environment, TestTypes testType, Guid? testRunId)
        {
            _logger.LogInformation(Resources.TextResources.SessionManagement.CreatingDesktopSessionForEnvironment(environment.Name));
            var newSessionRequest = new NewSessionRequest
            {
                ScheduleId = environment.Schedule.ScheduleId,
                UseLauncher = false,
                TestType = testType,
                TestRunId = testRunId,
                SessionProperties = _windowsSessionToSessionPropertiesMapper.Map(_windowsSession)
            };

            var createSessionResponse = await _sessionRequestsService.CreateSessionRequest(newSessionRequest, environment.EnvironmentId);
            return MapSessionRequest(environment, createSessionResponse.Resource.RequestId, testType, testRunId);
        }

        /// <summary>
        /// Only the request id comes from the service response; the other fields come from the
        /// inputs. The state is ConnectionRequested, which DiscoveredSession counts as valid, so
        /// SessionAborted is false for the new session.
        /// </summary>
        private static DiscoveredSession MapSessionRequest(Environment e, Guid requestId, TestTypes testType, Guid? testRunId)
        {
            return new DiscoveredSession(new SessionRequest
            {
                EnvironmentId = e.EnvironmentId,
                ScheduleId = e.Schedule.ScheduleId,
                RequestId = requestId,
                State = SessionRequestStates.ConnectionRequested,
                TestType = testType,
                TestRunId = testRunId
            }, e);
        }

        /// <summary>
        /// Any string that parses as a GUID is treated as an id and looked up directly, even if an
        /// environment has that name. Otherwise all environments are fetched, and the first whose
        /// name matches case-insensitively under the invariant culture is returned, or null if none
        /// does.
        /// </summary>
        private async Task<Environment> GetEnvironmentByNameOrId(string environment)
        {
            _logger.LogInformation(Resources.TextResources.SessionManagement.RetrievingEnvironment(environment));
            if (Guid.TryParse(environment, out var environmentId))
            {
                return await _environmentsService.GetById(environmentId);
            }
            return (await _environmentsService.GetAll()).FirstOrDefault(e => e.Name.Equals(environment, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// RestartOnComplete decides the ending: true restarts the Windows session and false exits
        /// it, in both cases after logging and setting the error on the progress view.
        /// </summary>
        private void Exit(string errorMessage, bool restart)
        {
            _logger.LogError(errorMessage);
            _progressViewModel.SetError(errorMessage);
            if (restart)
            {
                _windowsSession.Restart();
            }
            else
            {
                _windowsSession.Exit();
            }
        }
    }
}
