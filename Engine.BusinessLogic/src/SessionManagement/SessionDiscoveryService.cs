/*
 * Resolves the signed-in Windows user to a service account and that account's expected session
 * request, then turns the request into a DiscoveredSession through the factory. DiscoverSession
 * looks the account up by the Windows session's domain, user name and FQDN, checks its state, then
 * fetches the session request for that account and rejects it if it was aborted. Each failure path
 * first reports a functional event through the reporting service and then throws a plain Exception
 * whose message is built from the Windows session identity, so callers only ever see a successful
 * result or an exception.
 */
using Engine.BusinessLogic.Results;
using Engine.BusinessLogic.Values;
using Engine.OS.Win32.WindowsSession;
using SeldaFen.Accounts.Accounts;
using SeldaFen.Accounts.Accounts.Events;
using SeldaFen.Accounts.Clients.Accounts;
using SeldaFen.Accounts.Clients.Accounts.Events;
using SeldaFen.FunctionalEvents;
using SeldaFen.SessionRequests.Clients.Requests;
using SeldaFen.SessionRequests.Dtos.Requests;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;
using Engine.BusinessLogic.Extensions;
using Engine.Resources;

namespace Engine.BusinessLogic.SessionManagement
{
    public class SessionDiscoveryService : ISessionDiscoveryService
    {
        private readonly IWindowsSession _windowsSession;
        private readonly IAccountsClient _accountsClient;
        private readonly IAccountEventsClient _accountEventsClient;
        private readonly IDiscoveredSessionFactory _discoveredSessionFactory;
        private readonly ILogger _logger;
        private readonly ISessionRequestsService _sessionRequestsService;
        private readonly IFunctionalEventReportingService _functionalEventReportingService;

        public SessionDiscoveryService(
            IWindowsSession windowsSession,
            IAccountsClient accountsClient,
            ISessionRequestsService sessionRequestsService,
            IFunctionalEventReportingService functionalEventReportingService,
            IAccountEventsClient accountEventsClient,
            IDiscoveredSessionFactory discoveredSessionFactory,
            ILogger<SessionDiscoveryService> logger)
        {
            _windowsSession = windowsSession;

            _accountsClient = accountsClient ?? throw new ArgumentNullException(nameof(accountsClient));
            _sessionRequestsService = sessionRequestsService ?? throw new ArgumentNullException(nameof(sessionRequestsService));
            _functionalEventReportingService = functionalEventReportingService ??
                throw new ArgumentNullException(nameof(functionalEventReportingService));
            _accountEventsClient = accountEventsClient ?? throw new ArgumentNullException(nameof(accountEventsClient));
            _discoveredSessionFactory = discoveredSessionFactory ?? throw new ArgumentNullException(nameof(discoveredSessionFactory));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public async Task<DiscoveredSession> DiscoverSession()
        {
            // All three lookup keys come from the current Windows session; a null result is
            // treated as "no matching account" rather than as an error from the client.
            var account = await _accountsClient.GetAccountByDomainAndUsername(_windowsSession.Domain, _windowsSession.UserName, _windowsSession.Fqdn);

            if (account == null)
            {
                // The reporting service is handed a function from account name to message, so it
                // supplies the name itself; reporting is awaited before the throw so the event is
                // recorded before the caller sees the exception.
                await _functionalEventReportingService.ReportSessionDiscoveryError(accountName => TextResources.SessionManagement.AccountCannotBeFound(accountName), FunctionalEventTypes.SessionDiscoveryError);
                throw GettingAccountException();
            }

            _logger.LogInformation(TextResources.SessionManagement.RetrievedAccountDomainUsernameAndState(
                                       account.AccountId, account.DomainId, account.Username, account.State));

            // A disabled account is re-enabled on a best-effort basis, but discovery still fails
            // on this call because the report and throw follow unconditionally.
            if (account.State == AccountStates.Disabled)
            {
                await SafeEnableAccount(account);

                // Unlike the other reports, this message function ignores its argument and uses
                // the account's friendly name directly.
                await _functionalEventReportingService.ReportSessionDiscoveryError(accountName => TextResources.SessionManagement.AccountWasDisabled(account.GetFriendlyName()), FunctionalEventTypes.SessionDiscoveryError);
                throw GettingAccountException();
            }

            // The lookup is by account id from the account just retrieved; a null result is
            // reported and ends discovery with the session-discovery-failed exception rather than
            // the account exception.
            var sessionRequest = await _sessionRequestsService.GetExpectedSessionRequestByAccount(account.AccountId);
            if (sessionRequest == null)
            {
                await _functionalEventReportingService.ReportSessionDiscoveryError(accountName => TextResources.SessionManagement.SessionRequestCannotBeFound(accountName), FunctionalEventTypes.SessionDiscoveryError);
                throw CreateSessionDiscoveryFailedException();
            }

            _logger.LogInformation(TextResources.SessionManagement.SessionRequestStateResultAndRequestId(
                    sessionRequest.State, sessionRequest.Result, sessionRequest.RequestId));

            // An aborted request gets its own event type and carries the request's TestRunId, so
            // the error is tied to the test run as well as the session.
            if (sessionRequest.State == SessionRequestStates.SessionAborted)
            {
                await _functionalEventReportingService.ReportSessionDiscoveryError(accountName => TextResources.SessionManagement.SessionRequestEndedBeforeEngineBecameOnline(accountName), FunctionalEventTypes.SessionRequestEndedBeforeEngineBecameOnline, sessionRequest.TestRunId);

                throw CreateSessionDiscoveryFailedException();
            }

            return await _discoveredSessionFactory.CreateDiscoveredSession(sessionRequest);
        }

        /// <summary>
        /// Posts an Enable event for the account; any exception is logged as a warning and
        /// swallowed, so DiscoverSession always continues to its own report and throw.
        /// </summary>
        private async Task SafeEnableAccount(Account account)
        {
            try
            {
                await _accountEventsClient.AddAccountEvent(account.AccountId, new NewAccountEvent
                {
                    EventType = AccountEvents.Enable
                });
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, TextResources.SessionManagement.ErrorWhileEnablingAccount(account.GetFriendlyName(), ex.Message));
            }
        }

        /// <summary>
        /// Used for the missing-request and aborted-request paths; its message includes domain,
        /// user name and FQDN.
        /// </summary>
        private Exception CreateSessionDiscoveryFailedException()
        {
            return new Exception(TextResources.SessionManagement.UnableToResolveSession(_windowsSession.Domain, _windowsSession.UserName, _windowsSession.Fqdn));
        }

        /// <summary>
        /// Used for the account-not-found and account-disabled paths; its message includes only
        /// user name and domain.
        /// </summary>
        private Exception GettingAccountException()
        {
            return new Exception(TextResources.SessionManagement.AccountDoesNotExist(_windowsSession.UserName, _windowsSession.Domain));
        }
    }
}
