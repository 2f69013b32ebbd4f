/*
 * Waits after a session is discovered until both the session-metrics service and the virtual-user
 * service report it. After a two-second initial delay it polls every ten seconds, for about one
 * minute. If the session has not appeared by then, it records a session-failure technical event
 * for the session's account and shuts down the session. If the session appears in time, nothing
 * further happens.
 */
using System;
using System.Threading.Tasks;
using Engine.BusinessLogic.Values;
using SeldaFen.Accounts.Accounts;
using SeldaFen.Accounts.Clients.Accounts;
using SeldaFen.SessionMetrics.Clients.Sessions;
using SeldaFen.TechnicalEvents;
using SeldaFen.TechnicalEvents.Clients.TechnicalEvents;
using SeldaFen.TechnicalEvents.TechnicalEvents;
using SeldaFen.TechnicalEvents.TechnicalEvents.Properties;
using MideZa.Core.Time;
using SeldaFen.VirtualUserResults.Clients.Sessions;
using Microsoft.Extensions.Logging;
using Engine.Resources;

namespace Engine.BusinessLogic.SessionManagement
{
    public class SessionSynchronizationAwaiter : ISessionSynchronizationAwaiter
    {
        private readonly ISessionsClient _sessionMetricsSessionsClient;
        private readonly ISessionsService _virtualUsersSessionsClient;
        private readonly ITimeService _timeService;
        private readonly ITechnicalEventsClient _technicalEventsClient;
        private readonly IAccountsClient _accountsClient;
        private readonly ISessionManagement _sessionManagement;
        private readonly ILogger<SessionSynchronizationAwaiter> _logger;
        /// <summary>
        /// The interval between presence checks. With a one-minute limit this allows about seven
        /// checks after the initial delay.
        /// </summary>
        private readonly TimeSpan _pollingDelay = TimeSpan.FromSeconds(10);

        public SessionSynchronizationAwaiter(ISessionsClient sessionMetricsSessionsClient, ISessionsService virtualUsersSessionsClient, ITimeService timeService,
            ITechnicalEventsClient technicalEventsClient, IAccountsClient accountsClient, ISessionManagement sessionManagement, ILogger<SessionSynchronizationAwaiter> logger)
        {
            _sessionMetricsSessionsClient = sessionMetricsSessionsClient ?? throw new ArgumentNullException(nameof(sessionMetricsSessionsClient));
            _virtualUsersSessionsClient = virtualUsersSessionsClient ?? throw new ArgumentNullException(nameof(virtualUsersSessionsClient));
            _timeService = timeService ?? throw new ArgumentNullException(nameof(timeService));
            _technicalEventsClient = technicalEventsClient ?? throw new ArgumentNullException(nameof(technicalEventsClient));
            _accountsClient = accountsClient ?? throw new ArgumentNullException(nameof(accountsClient));
            _sessionManagement = sessionManagement ?? throw new ArgumentNullException(nameof(sessionManagement));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public async Task WaitUntilSessionIsPresent(IDiscoveredSession discoveredSession)
        {
            //Wait 2 seconds for first check.
            await Task.Delay(2000);

            var currentTime = _timeService.GetCurrentTime();
            // The deadline is one minute after the first check. The same value is reported as the
            // timeout in the technical event.
            var maxTime = currentTime.AddMinutes(1);

            // The deadline is tested before each check. If a delay carries the time past maxTime,
            // the loop ends without checking again, and the session counts as timed out.
            while (currentTime <= maxTime && !await IsSessionPresent(discoveredSession.SessionId))
            {
                await Task.Delay(_pollingDelay);
                currentTime = _timeService.GetCurrentTime();
            }

            // This holds only when the loop ended by the deadline. If the session was found in
            // time, currentTime is still at or before maxTime, so no event is created and there is
            // no shutdown.
            if (currentTime > maxTime)
            {
                await CreateSessionTimeoutTechnicalEvent(discoveredSession, 1);
                // The shutdown flags differ from the scheduler's normal path: the first argument
                // is false here, the second true.
                await _sessionManagement.ShutdownSeldaFenSession(false, true);
            }
        }

        /// <summary>
        /// The two lookups run one after the other. The session counts as present only if both
        /// return a non-null session.
        /// </summary>
        private async Task<bool> IsSessionPresent(Guid sessionId)
        {
            var sessionMetricsSession = await _sessionMetricsSessionsClient.GetSessionById(sessionId);
            var vuSession = await _virtualUsersSessionsClient.GetSessionById(sessionId);
            return sessionMetricsSession != null && vuSession != null;
        }

        /// <summary>
        /// If the account cannot be found, an ArgumentNullException is thrown before any event is
        /// created. In that case the shutdown in WaitUntilSessionIsPresent does not run either.
        /// </summary>
        private async Task CreateSessionTimeoutTechnicalEvent(IDiscoveredSession discoveredSession, int timeoutInMinutes)
        {
            var account = await _accountsClient.GetAccountById(discoveredSession.AccountId);
            if (account == null)
                throw new ArgumentNullException(nameof(account));

            var newTechnicalEvent = new NewTechnicalEvent
            {
                EventType = TechnicalEventTypes.SessionFailure,
                Timestamp = _timeService.GetCurrentTime(),
                Title = TextResources.SessionManagement.SessionSynchronizationFailed(),
                Properties = new[]
                {
                    new NewTechnicalEventProperty
                    {
                        // The properties record the session request, launcher, account, a fixed
                        // "Engine" source, the timeout text built from timeoutInMinutes, and a
                        // suggestion text.
                        PropertyType = TechnicalEventPropertyTypes.SessionRequestId,
                        Value = discoveredSession.SessionRequest.RequestId.ToString()
                    },
                    new NewTechnicalEventProperty
                    {
                        PropertyType = TechnicalEventPropertyTypes.Launcher,
                        Value = discoveredSession.LauncherName
                    },
                    new NewTechnicalEventProperty
                    {
                        PropertyType = TechnicalEventPropertyTypes.Account,
                        Value = account.ToFullNameString()
                    },
                    new NewTechnicalEventProperty
                    {
                        PropertyType = TechnicalEventPropertyTypes.Source,
                        Value = "Engine"
                    },
                    new NewTechnicalEventProperty
                    {
                        PropertyType = TechnicalEventPropertyTypes.Description,
                        Value = TextResources.SessionManagement.SessionTimedOutAfter($"{timeoutInMinutes} minutes")
                    },
                    new NewTechnicalEventProperty
                    {
                        PropertyType = TechnicalEventPropertyTypes.Suggestion,
                        Value = TextResources.SessionManagement.VerifySessionWorkerIsRunning()
                    }
                }
            };

            var resultResource = await _technicalEventsClient.CreateTechnicalEvent(newTechnicalEvent);
            // The log line reads the new event id from the returned resource.
            _logger.LogInformation($"{TextResources.SessionManagement.CreatedTechnicalEvent()}: {resultResource.Resource.EventId}. {newTechnicalEvent.Title}.");
        }
    }
}
