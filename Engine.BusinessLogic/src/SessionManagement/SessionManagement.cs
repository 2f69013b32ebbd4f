/*
 * Drives the lifecycle of one engine session against the session-requests service: registering it
 * as started, a keep-alive loop, starting app executions, posting their results and finally
 * shutting the Windows session down. Session must be set first, through SetDiscoveredSession or
 * AttachToRunningSessionAsync, because nearly every operation reads Session.SessionId. The
 * lock-guarded IsSessionRunning flag gates SendKeepAliveSignal, the keep-alive poll and the
 * app-execution retry loop. When a service call fails, most paths re-read the session request
 * through VerifySessionRequest and shut down if the request is missing or no longer in
 * SessionStarted; otherwise the failure is only logged. Desktop mode skips engine-session
 * registration and exits or restarts the process instead of logging off.
 */
using Engine.BusinessLogic.PollingHelper;
using Engine.BusinessLogic.Scheduling;
using Engine.BusinessLogic.Values;
using Engine.OS.Win32.WindowsSession;
using SeldaFen.SessionRequests.Clients.AppExecutions;
using SeldaFen.SessionRequests.Clients.AppExecutions.Events;
using SeldaFen.SessionRequests.Clients.Requests;
using SeldaFen.SessionRequests.Clients.Requests.EngineSessions;
using SeldaFen.SessionRequests.Clients.Requests.Events;
using SeldaFen.SessionRequests.Dtos.AppExecutions;
using SeldaFen.SessionRequests.Dtos.AppExecutions.Events;
using SeldaFen.SessionRequests.Dtos.Requests;
using SeldaFen.SessionRequests.Dtos.Requests.EngineSessions;
using SeldaFen.SessionRequests.Dtos.Requests.Events;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Threading.Tasks;
using Engine.Resources;
using MideZa.Core.Extensions.Tasks;

namespace Engine.BusinessLogic.SessionManagement
{
    public class SessionManagement : ISessionManagement
    {
        /// <summary>
        /// Guards only _isSessionRunning, so the flag can be read from the keep-alive loop while
        /// other calls change it.
        /// </summary>
        private readonly object _sessionRunningLockObject = new object();
        private bool _isSessionRunning;

        private readonly ISessionRequestsService _sessionRequestsService;
        private readonly ISessionRequestEventsService _sessionRequestEventsService;
        private readonly IEngineSessionsService _engineSessionsService;
        private readonly IAppExecutionsService _appExecutionsService;
        private readonly IAppExecutionEventsService _appExecutionEventsService;
        private readonly IDiscoveredSessionFactory _discoveredSessionFactory;

        private bool _sessionDisconnectReported;
        private readonly ILogger<SessionManagement> _logger;
        private readonly IPollingHelper _pollingHelper;
        private readonly IWindowsSessionToSessionPropertiesMapper _windowsSessionToSessionPropertiesMapper;
        /// <summary>
        /// Read by the keep-alive poll condition on every cycle, so clearing it through
        /// StopSendingKeepAliveSignal ends the loop.
        /// </summary>
        private bool _sendKeepAlive;

        public AppScriptExecution CurrentAppExecution { get; private set; }

        public IWindowsSession WindowsSession { get; }
        public IDiscoveredSession Session { get; private set; }

        /// <summary>
        /// OnAppExecutionFailed and OnAppExecutionSucceeded dereference this without a null check,
        /// so it must be set before results are reported; Exit uses a null-conditional access, so a
        /// null schedule there means exit rather than restart.
        /// </summary>
        public AppSchedule Schedule { get; set; }

        public bool IsSessionRunning
        {
            get
            {
                lock (_sessionRunningLockObject)
                {
                    return _isSessionRunning;
                }
            }
            set
            {
                lock (_sessionRunningLockObject)
                {
                    _isSessionRunning = value;
                }
            }
        }

        public SessionManagement(IWindowsSession windowsSession,
            IWindowsSessionToSessionPropertiesMapper windowsSessionToSessionPropertiesMapper,
            ISessionRequestsService sessionRequestsService,
            ISessionRequestEventsService sessionRequestEventsService,
            IEngineSessionsService engineSessionsService,
            IAppExecutionsService appExecutionsService,
            IAppExecutionEventsService appExecutionEventsService,
            IDiscoveredSessionFactory discoveredSessionFactory,
            ILogger<SessionManagement> logger,
            IPollingHelper pollingHelper)
        {
            if (windowsSession == null) throw new ArgumentNullException(nameof(windowsSession));
            if (windowsSessionToSessionPropertiesMapper == null) throw new ArgumentNullException(nameof(windowsSessionToSessionPropertiesMapper));
            if (logger == null) throw new ArgumentNullException(nameof(logger));
            if (pollingHelper == null) throw new ArgumentNullException(nameof(pollingHelper));
            if (sessionRequestEventsService == null) throw new ArgumentNullException(nameof(sessionRequestEventsService));
            if (engineSessionsService == null) throw new ArgumentNullException(nameof(engineSessionsService));
            if (sessionRequestsService == null) throw new ArgumentNullException(nameof(sessionRequestsService));
            if (appExecutionsService == null) throw new ArgumentNullException(nameof(appExecutionsService));
            if (appExecutionEventsService == null) throw new ArgumentNullException(nameof(appExecutionEventsService));
            if (discoveredSessionFactory == null) throw new ArgumentNullException(nameof(discoveredSessionFactory));

            WindowsSession = windowsSession;
            _windowsSessionToSessionPropertiesMapper = windowsSessionToSessionPropertiesMapper;
            _sessionRequestsService = sessionRequestsService;
            _sessionRequestEventsService = sessionRequestEventsService;
            _engineSessionsService = engineSessionsService;
            _appExecutionsService = appExecutionsService;
            _appExecutionEventsService = appExecutionEventsService;
            _discoveredSessionFactory = discoveredSessionFactory;
            _logger = logger;
            _pollingHelper = pollingHelper;
        }

        public void StartSendingKeepAliveSignal()
        {
            // The check and the set happen under one lock, so concurrent callers start at most one
            // loop per instance.
            lock (this)
            {
                if (_sendKeepAlive)
                {
                    return; //Prevent multiple keep-alive loops.
                }

                _sendKeepAlive = true;
            }

            _logger.LogInformation("Start sending keep alive signal");

            // The poll runs SendKeepAliveSignal while both _sendKeepAlive and IsSessionRunning are
            // true, so either stopping keep-alive or marking the session not running ends it; the
            // task is not awaited, and any exception that escapes goes to OnKeepAliveException.
            _pollingHelper
                .Poll(60,
                    SendKeepAliveSignal,
                    () => _sendKeepAlive && IsSessionRunning)
                .SafeFireAndForget(onException: OnKeepAliveException);
        }

        /// <summary>
        /// Any exception escaping the keep-alive loop is logged and then triggers a shutdown that
        /// posts SessionEnded without waiting for the current app execution.
        /// </summary>
        private void OnKeepAliveException(Exception ex)
        {
            _logger.LogError(ex, "Error while sending keep alive. " + ex.Message);
#pragma warning disable 4014, 618
            ShutdownSeldaFenSession(waitForAppExecutionToFinish: false, sendSessionEndedEvent: true).SafeFireAndForget(false);
#pragma warning restore 4014, 618
        }

        public void StopSendingKeepAliveSignal()
        {
            _logger.LogInformation("Stop sending keep alive signal");
            _sendKeepAlive = false;
        }

        public void SetDiscoveredSession(DiscoveredSession session)
        {
            Session = session;
        }

        /// <summary>
        /// In desktop mode only the flag is set; otherwise the engine session properties mapped
        /// from the Windows session are stored first, and IsSessionRunning is set only after that
        /// call succeeds, so a failed registration leaves the session marked as not running.
        /// </summary>
        public async Task RegisterSessionAsStarted()
        {
            if (Session.IsDesktopMode)
            {
                IsSessionRunning = true;
            }
            else
            {
                _logger.LogTrace(TextResources.SessionManagement.RegisterSessionAsStarted());
                await _engineSessionsService.SetEngineSessionBySessionRequest(CreateEngineSession(), Session.SessionId);

                IsSessionRunning = true;
            }
        }

        private EngineSessionUpdate CreateEngineSession()
        {
            return new EngineSessionUpdate
            {
                SessionProperties = _windowsSessionToSessionPropertiesMapper.Map(WindowsSession)
            };
        }

        /// <summary>
        /// Does nothing once the session is no longer running; a failed keep-alive is logged and
        /// the request is verified, which may shut the session down.
        /// </summary>
        public async Task SendKeepAliveSignal()
        {
            if (!IsSessionRunning)
                return;

            _logger.LogInformation(TextResources.SessionManagement.SendingKeepAliveSignal());
            try
            {
                await _sessionRequestsService.PutSessionRequestKeepAlive(Session.SessionId);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, TextResources.SessionManagement.ErrorWhileSendingKeepAliveSignal(ex.Message));

                await VerifySessionRequest();
            }
        }

        private async Task VerifySessionRequest()
        {
            var sessionRequest = await SafeGetSessionRequest();

            // A null here also covers a lookup that threw, because SafeGetSessionRequest swallows
            // errors and returns null, so a failed fetch shuts the session down just as an ended
            // request does.
            if (sessionRequest == null || sessionRequest.State != SessionRequestStates.SessionStarted)
            {
                _logger.LogInformation(TextResources.SessionManagement.InvalidSessionRequestDetected());

                // No SessionEnded event is sent here; the request is already missing or not in
                // SessionStarted, so only Exit runs.
                await ShutdownSeldaFenSession(waitForAppExecutionToFinish: false, sendSessionEndedEvent: false);
            }
        }

        private async Task<SessionRequest> SafeGetSessionRequest()
        {
            try
            {
                var sessionRequest = await _sessionRequestsService.GetSessionRequestById(Session.SessionId);

                _logger.LogInformation(TextResources.SessionManagement.TheCurrentSerssionStateIs(sessionRequest?.State));

                return sessionRequest;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, TextResources.SessionManagement.IgnoredErrorOnSessionRequestRetrieval(ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Replaces Session with one built from the request fetched by id; the request's state is
        /// not checked.
        /// </summary>
        public async Task AttachToRunningSessionAsync(Guid sessionId)
        {
            var session = await _sessionRequestsService.GetSessionRequestById(sessionId);
            Session = await _discoveredSessionFactory.CreateDiscoveredSession(session);
        }

        /// <summary>
        /// With sendSessionEndedEvent true, SessionEnded is posted with no expected states, so a
        /// failed post is swallowed; ConnectionEnded follows in desktop mode, and then Exit runs.
        /// </summary>
        public async Task ShutdownSeldaFenSession(bool waitForAppExecutionToFinish = true, bool sendSessionEndedEvent = true)
        {
            if (sendSessionEndedEvent)
            {
                _logger.LogInformation("Send session ended event");
                await PostSessionRequestEvent(SessionRequestEvents.SessionEnded);
                await SendConnectionEndedIfDesktopMode();
            }

            Exit();
        }

        public Task RemoteSessionDisconnected()
        {
            // Posts RemoteSessionDisconnected with SessionStarted as the only expected state, so a
            // failed post is rethrown only while the request is still started.
            return _sessionDisconnectReported ? Task.CompletedTask : PostSessionRequestEvent(SessionRequestEvents.RemoteSessionDisconnected, SessionRequestStates.SessionStarted);
        }

        /// <summary>
        /// On failure the request is re-read and the original exception is rethrown only if its
        /// current state is among expectedStates; an empty list, as SessionEnded uses, means the
        /// failure is always swallowed.
        /// </summary>
        private async Task PostSessionRequestEvent(SessionRequestEvents @event, params SessionRequestStates[] expectedStates)
        {
            try
            {
                await _sessionRequestEventsService.AddSessionRequestEvent(Session.SessionId, new NewSessionRequestEvent
                {
                    Event = @event
                });
            }
            catch (Exception ex)
            {
                _logger.LogInformation(TextResources.SessionManagement.InvalidSessionRequestDetected());
                await HandlePostSessionRequestException(ex, Session.SessionId, expectedStates);
            }
        }

        private async Task HandlePostSessionRequestException(Exception ex, Guid requestId, params SessionRequestStates[] expectedStates)
        {
            // If this lookup itself throws, that exception propagates instead of the original one.
            var verifiedSessionRequest = await _sessionRequestsService.GetSessionRequestById(requestId);
            if (expectedStates.Contains(verifiedSessionRequest.State))
            {
                throw ex;
            }
        }

        /// <summary>
        /// Retries until the service returns an id or the session stops running, with no pause
        /// other than the verification call; each failure runs VerifySessionRequest, which can shut
        /// down and end the loop.
        /// </summary>
        public async Task<Guid> StartAppExecution(Guid appId, Guid scriptId)
        {
            var request = new NewAppExecution
            {
                AppId = appId,
                ScriptId = scriptId
            };

            var appExecutionId = Guid.Empty;
            while (appExecutionId == Guid.Empty && IsSessionRunning) //Will retry untill success, but not when we are shutting down.
            {
                try
                {
                    appExecutionId = (await _appExecutionsService.AddAppExecutionBySession(Session.SessionId, request)).Resource.AppExecutionId;
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, TextResources.SessionManagement.ErrorWhilePostingAppExecution(ex.Message));
                    await VerifySessionRequest();
                }
            }
            // Guid.Empty is returned when the session stopped before any attempt succeeded, and
            // CurrentAppExecution is then left as it was.
            if (appExecutionId != Guid.Empty)
            {
                SetCurrentAppExecution(appId, scriptId, appExecutionId);
                _logger.LogInformation(TextResources.SessionManagement.AppExecutionStarted(appExecutionId));
            }

            return appExecutionId;
        }

        public async Task OnAppExecutionFailed()
        {
            // Results arriving after the load test's end are only logged and not posted; for
            // example, with EndOfLoadTestUtc at 10:00 and a current UTC time of 10:05 the result
            // is ignored, and with no end time every result is posted.
            if ((Schedule.EndOfLoadTestUtc.HasValue) && (Schedule.EndOfLoadTestUtc < DateTime.UtcNow))
            {
                _logger.LogInformation(TextResources.SessionManagement.AppExecutionFailed(CurrentAppExecution.AppExecutionId));
                _logger.LogInformation(TextResources.SessionManagement.ResultIgnoredLoadtestEnded());
                return;
            }

            try
            {
                _logger.LogInformation(TextResources.SessionManagement.AppExecutionFailed(CurrentAppExecution.AppExecutionId));
                await PostAppExecutionEvent(AppExecutionEvents.Failure);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, TextResources.SessionManagement.ErrorWhilePostingAppExecutionEvent(ex.Message));

                // A failure rethrown from PostAppExecutionEvent lands here and leads to a
                // session-request check.
                await VerifySessionRequest();
            }
        }

        public async Task OnAppExecutionSucceeded()
        {
            // Same cut-off as OnAppExecutionFailed: once EndOfLoadTestUtc has passed, the success
            // is only logged.
            if ((Schedule.EndOfLoadTestUtc.HasValue) && (Schedule.EndOfLoadTestUtc < DateTime.UtcNow))
            {
                _logger.LogInformation(TextResources.SessionManagement.AppExecutionSucceeded(CurrentAppExecution.AppExecutionId));
                _logger.LogInformation(TextResources.SessionManagement.ResultIgnoredLoadtestEnded());
                return;
            }
            try
            {
                _logger.LogInformation(TextResources.SessionManagement.AppExecutionSucceeded(CurrentAppExecution.AppExecutionId));
                await PostAppExecutionEvent(AppExecutionEvents.Success);
            }
            catch
            {
                // Unlike the failure path, the exception is not logged; only the session request
                // is verified.
                await VerifySessionRequest();
            }
        }

        /// <summary>
        /// In desktop mode the process restarts only when the schedule explicitly asks for it and
        /// exits otherwise; outside desktop mode the Windows session is logged off.
        /// </summary>
        private void Exit()
        {
            if (Session.IsDesktopMode)
            {
                if (Schedule?.RestartAfterCompletion == true)
                {
                    _logger.LogInformation(TextResources.SessionManagement.ScheduleCompleteRestarting());
                    WindowsSession.Restart();
                }
                else
                {
                    _logger.LogInformation(TextResources.SessionManagement.ScheduleCompleteExiting());
                    WindowsSession.Exit();
                }
            }
            else
            {
                _logger.LogInformation(TextResources.SessionManagement.ScheduleCompleteLoggingOff());
                WindowsSession.Logoff();
            }
        }

        private void SetCurrentAppExecution(Guid appId, Guid scriptId, Guid appExecutionId)
        {
            // Combines the environment and session ids from Session with the new execution id, so
            // later result events are posted against this execution.
            CurrentAppExecution = new AppScriptExecution(Session.EnvironmentId, Session.SessionId, appExecutionId, appId,
                scriptId);
        }

        private async Task SendConnectionEndedIfDesktopMode()
        {
            // Only desktop-mode sessions get a ConnectionEnded event; unlike
            // PostSessionRequestEvent, this post is not wrapped in error handling.
            if (Session.IsDesktopMode)
            {
                var eventOnSessionRequest = new NewSessionRequestEvent
                {
                    Event = SessionRequestEvents.ConnectionEnded
                };
                await _sessionRequestEventsService.AddSessionRequestEvent(Session.SessionId, eventOnSessionRequest);
            }
        }

        private async Task PostAppExecutionEvent(AppExecutionEvents @event)
        {
            var newEvent = new NewAppExecutionEvent
            {
                EventId = @event
            };

            try
            {
                // Reads CurrentAppExecution, so a result can only be posted after
                // StartAppExecution has returned a non-empty id at least once.
                await _appExecutionEventsService.AddAppExecutionEvent(CurrentAppExecution.AppExecutionId, newEvent);
            }
            catch (Exception ex)
            {
                await HandleAppExecutionEventException(CurrentAppExecution.AppExecutionId, ex);
            }
        }

        private async Task HandleAppExecutionEventException(Guid appExecutionId, Exception ex)
        {
            // On failure the execution is re-read; the original exception is rethrown only while
            // the execution is still in Created, and in any other state the failed post is
            // ignored.
            var verifiedAppExecutionState = await _appExecutionsService.GetAppExecutionById(appExecutionId);

            if (verifiedAppExecutionState.State == AppExecutionStates.Created)
            {
                throw ex;
            }
        }
    }
}
