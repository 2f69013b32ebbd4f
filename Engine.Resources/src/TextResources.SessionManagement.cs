namespace Engine.Resources
{
    /// <summary>
    /// Texts for session setup, account handling, app execution reporting and shutdown. The class
    /// keeps no state.
    /// </summary>
    public class SessionManagement
    {
        #region Text resources

        #region Method CreatingDesktopSessionForEnvironment

        /// <summary>
        /// Creating a desktop session for environment {0}
        /// </summary>
        public string CreatingDesktopSessionForEnvironment(object param0)
        {
            // {0} is the environment written through ToString. RetrievingEnvironment and
            // EnvironmentCannotBeFound take the same kind of value.
            return string.Format("Creating a desktop session for environment {0}", param0);
        }

        #endregion

        #region Method RetrievingEnvironment

        /// <summary>
        /// Retrieving environment {0}
        /// </summary>
        public string RetrievingEnvironment(object param0)
        {
            return string.Format("Retrieving environment {0}", param0);
        }

        #endregion

        #region Method AccountWasDisabled

        /// <summary>
        /// The account {0} was disabled, re-abling
        /// </summary>
        public string AccountWasDisabled(object param0)
        {
            // {0} is the account. The three texts below that mention an account also take it as
            // the first argument.
            return string.Format("The account {0} was disabled, re-abling", param0);
        }

        #endregion

        #region Method  AccountCannotBeFound

        /// <summary>
        /// Unable to find account {0}
        /// </summary>
        public string AccountCannotBeFound(object param0)
        {
            return string.Format("Unable to find account {0}", param0);
        }
        #endregion

        #region Method ErrorWhileEnablingAccount

        /// <summary>
        /// An error occurred while enabling the account {0}: {1}
        /// </summary>
        public string ErrorWhileEnablingAccount(object param0, object param1)
        {
            return string.Format("An error occurred while enabling the account {0}: {1}", param0, param1);
        }

        #endregion

        #region Method SessionRequestCannotBeFound

        /// <summary>
        /// Unable to find session request for account {0}
        /// </summary>
        public string SessionRequestCannotBeFound(object param0)
        {
            return string.Format("Unable to find session request for account {0}", param0);
        }

        #endregion

        #region Method UnableToResolveSession

        /// <summary>
        /// The engine was unable to resolve the session based on user {0}/{1} or {2}/{1}
        /// </summary>
        public string UnableToResolveSession(object param0, object param1, object param2)
        {
            // {1} appears twice. Both alternatives share the second argument and differ only in
            // the first part. With ("A", "u", "B") the text ends "user A/u or B/u".
            return string.Format("The engine was unable to resolve the session based on user {0}/{1} or {2}/{1}", param0, param1, param2);
        }

        #endregion

        #region Method EnvironmentCannotBeFound

        /// <summary>
        /// The engine started a desktop session for environment '{0}', but the environment could not be not found.
        /// </summary>
        public string EnvironmentCannotBeFound(object param0)
        {
            // The environment is quoted so an empty name stays visible.
            return string.Format("The engine started a desktop session for environment '{0}', but the environment could not be not found.", param0);
        }

        #endregion

        #region Method AccountDoesNotExist

        /// <summary>
        /// The account doesn't exist for username: {0} in domain: {1}
        /// </summary>
        public string AccountDoesNotExist(object param0, object param1)
        {
            // The username comes first and the domain second, the reverse of
            // RetrievedAccountDomainUsernameAndState.
            return string.Format("The account doesn't exist for username: {0} in domain: {1}", param0, param1);
        }

        #endregion

        #region Method SessionWillEnd

        /// <summary>
        /// Informing the server we will end the session
        /// </summary>
        public string SessionWillEnd()
        {
            return string.Format("Informing the server we will end the session");
        }

        #endregion

        #region Method SessionWillEndAfterDisconnect

        /// <summary>
        /// The remote session got disconnected, we will end the session.
        /// </summary>
        public string SessionWillEndAfterDisconnect()
        {
            return string.Format("The remote session got disconnected, we will end the session.");
        }

        #endregion

        #region Method AppExecutionStarted

        /// <summary>
        /// Started AppExecution {0}
        /// </summary>
        public string AppExecutionStarted(object param0)
        {
            // {0} identifies the app execution. The Reported... texts below differ only in the
            // final word, so pick the one that matches the outcome sent.
            return string.Format("Started AppExecution {0}", param0);
        }

        #endregion

        #region Method AppExecutionAbandoned

        /// <summary>
        /// Reported AppExecution {0} as abandoned
        /// </summary>
        public string AppExecutionAbandoned(object param0)
        {
            return string.Format("Reported AppExecution {0} as abandoned", param0);
        }


        #endregion

        #region Method AppExecutionFailed

        /// <summary>
        /// Reported AppExecution {0} as failed
        /// </summary>
        public string AppExecutionFailed(object param0)
        {
            return string.Format("Reported AppExecution {0} as failed", param0);
        }

        #endregion

        #region Method AppExecutionSucceeded

        /// <summary>
        /// Reported AppExecution {0} as succeeded
        /// </summary>
        public string AppExecutionSucceeded(object param0)
        {
            return string.Format("Reported AppExecution {0} as succeeded", param0);
        }

        #endregion

        #region Method ScheduleCompleteRestarting

        /// <summary>
        /// Schedule complete, Restarting
        /// </summary>
        public string ScheduleCompleteRestarting()
        {
            // The three "Schedule complete" texts differ only in what follows, so choose the one
            // that matches the action taken.
            return string.Format("Schedule complete, Restarting");
        }

        #endregion

        #region Method ScheduleCompleteExiting

        /// <summary>
        /// Schedule complete, Exiting
        /// </summary>
        public string ScheduleCompleteExiting()
        {
            return string.Format("Schedule complete, Exiting");
        }

        #endregion

        #region Method ScheduleCompleteLoggingOff

        /// <summary>
        /// Schedule complete, Logging off
        /// </summary>
        public string ScheduleCompleteLoggingOff()
        {
            return string.Format("Schedule complete, Logging off");
        }

        #endregion

        #region Method SessionHasWrongStateAborting

        /// <summary>
        /// Session request has state {0}, aborting session
        /// </summary>
        public string SessionHasWrongStateAborting(object param0)
        {
            // {0} is the session request state. An enum shows its member name.
            return string.Format("Session request has state {0}, aborting session", param0);
        }

        #endregion

        #region Method RegisterSessionAsStarted

        /// <summary>
        /// Registering session as started
        /// </summary>
        public string RegisterSessionAsStarted()
        {
            return string.Format("Registering session as started");
        }

        #endregion

        #region Method SessionRequestEndedBeforeEngineBecameOnline

        /// <summary>
        /// The session request ended before the engine became online for account {0}.
        /// </summary>
        public string SessionRequestEndedBeforeEngineBecameOnline(object param0)
        {
            return string.Format("The session request ended before the engine became online for account {0}.", param0);
        }

        #endregion

        #region Method RetrievedAccountDomainUsernameAndState

        /// <summary>
        /// Retrieved account {0} with domain '{1}', username '{2}' and state {3}
        /// </summary>
        public string RetrievedAccountDomainUsernameAndState(object param0, object param1, object param2, object param3)
        {
            // Domain and username are quoted so empty values stay visible. {0} and {3} are written
            // without quotes.
            return string.Format("Retrieved account {0} with domain '{1}', username '{2}' and state {3}", param0, param1, param2, param3);
        }

        #endregion

        #region Method SessionRequestStateResultAndRequestId

        /// <summary>
        /// Session Request state {0}, result {1}, requestId {2}
        /// </summary>
        public string SessionRequestStateResultAndRequestId(object param0, object param1, object param2)
        {
            // The three values are positional: state, result, then requestId. Enum values show
            // their member names.
            return string.Format("Session Request state {0}, result {1}, requestId {2}", param0, param1, param2);
        }

        #endregion

        #region Method SessionSynchronizationFailed

        /// <summary>
        /// Session synchronization failed
        /// </summary>
        public string SessionSynchronizationFailed()
        {
            return string.Format("Session synchronization failed");
        }

        #endregion

        #region Method SessionTimedOutAfter

        /// <summary>
        /// The Engine was waiting for the session to appear in VirtualUserResults/SessionMetrics, but it timed out after {0}
        /// </summary>
        public string SessionTimedOutAfter(object param0)
        {
            // {0} is written through ToString. A TimeSpan of 90 seconds appears as "00:01:30".
            return string.Format("The Engine was waiting for the session to appear in VirtualUserResults/SessionMetrics, but it timed out after {0}", param0);
        }
        #endregion

        #region Method VerifySessionWorkerIsRunning

        /// <summary>
        /// Verify that the SessionWorker is running
        /// </summary>
        public string VerifySessionWorkerIsRunning()
        {
            return string.Format("Verify that the SessionWorker is running");
        }

        #endregion

        #region Method CreatedTechnicalEvent

        /// <summary>
        /// Created Technical Event
        /// </summary>
        public string CreatedTechnicalEvent()
        {
            return string.Format("Created Technical Event");
        }

        #endregion

        #region Method ErrorWhileShuttingDownSession

        /// <summary>
        /// An error occurred while shutting down the PI session: {0}
        /// </summary>
        public string ErrorWhileShuttingDownSession(object param0)
        {
            return string.Format("An error occurred while shutting down the PI session: {0}", param0);
        }

        #endregion

        #region Method InvalidSessionRequestDetected

        /// <summary>
        /// The session-request has become invalid
        /// </summary>
        public string InvalidSessionRequestDetected()
        {
            return string.Format("The session-request has become invalid");
        }

        #endregion

        #region Method ErrorWhileSendingKeepAliveSignal

        /// <summary>
        /// An error occurred while sending the keep-alive signal: {0}
        /// </summary>
        public string ErrorWhileSendingKeepAliveSignal(object param0)
        {
            return string.Format("An error occurred while sending the keep-alive signal: {0}", param0);
        }

        #endregion

        #region Method SendingKeepAliveSignal

        /// <summary>
        /// Sending keep-alive signal
        /// </summary>
        public string SendingKeepAliveSignal()
        {
            return string.Format("Sending keep-alive signal");
        }

        #endregion

        #region Method TheCurrentSerssionStateIs

        /// <summary>
        /// The current session state is {0}
        /// </summary>
        public string TheCurrentSerssionStateIs(object param0)
        {
            // {0} is the state written through ToString.
            return string.Format("The current session state is {0}", param0);
        }

        #endregion

        #region Method IgnoredErrorOnSessionRequestRetrieval

        /// <summary>
        /// An error occurred while retrieving the state of the session, ignoring. {0}
        /// </summary>
        public string IgnoredErrorOnSessionRequestRetrieval(object param0)
        {
            // "ignoring." is followed by a space and then the detail in {0}.
            return string.Format("An error occurred while retrieving the state of the session, ignoring. {0}", param0);
        }

        #endregion

        #region Method ResultIgnoredLoadtestEnded

        /// <summary>
        /// This result is ignored, becasue the load test has ended
        /// </summary>
        public string ResultIgnoredLoadtestEnded()
        {
            // Fixed text with no placeholder, so the skipped result itself must be logged
            // separately if it is needed.
            return string.Format("This result is ignored, becasue the load test has ended");
        }

        #endregion

        #region Method ErrorWhilePostingAppExecution

        /// <summary>
        /// An error occurred while posting a new app execution: {0}
        /// </summary>
        public string ErrorWhilePostingAppExecution(object param0)
        {
            // The error detail goes in {0}. The next text follows the same layout for app
            // execution events.
            return string.Format("An error occurred while posting a new app execution: {0}", param0);
        }

        #endregion

        #region Method ErrorWhilePostingAppExecutionEvent

        /// <summary>
        /// An error occurred while posting app execution event: {0}
        /// </summary>
        public string ErrorWhilePostingAppExecutionEvent(object param0)
        {
            return string.Format("An error occurred while posting app execution event: {0}", param0);
        }

        #endregion

        #endregion
    }
}
