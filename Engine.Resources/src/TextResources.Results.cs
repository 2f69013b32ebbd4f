namespace Engine.Resources
{
    /// <summary>
    /// Texts for reporting script results, events and errors to the server.
    /// </summary>
    public class Results
    {
        #region Text resources

        #region Method SessionDiscoveryError

        /// <summary>
        /// Reporting session discovery error {0}.
        /// </summary>
        public string SessionDiscoveryError(object param0)
        {
            return string.Format("Reporting session discovery error {0}.", param0);
        }

        #endregion

        #region Method ApplicationError

        /// <summary>
        /// APPLICATION ERROR: {0}
        /// </summary>
        public string ApplicationError(object param0)
        {
            // The upper-case prefix matches "SCRIPT LOG:" and "SCRIPT ERROR:", so application
            // errors stand out the same way in the log.
            return string.Format("APPLICATION ERROR: {0}", param0);
        }

        #endregion

        #region Method ApplicationExecutionError

        /// <summary>
        /// Application execution error
        /// </summary>
        public string ApplicationExecutionError()
        {
            return string.Format("Application execution error");
        }

        #endregion

        #region Method ErrorSendingExecutionErrorEvent
        /// <summary>
        /// Error while sending execution error event to server
        /// </summary>
        public string ErrorSendingExecutionErrorEvent()
        {
            // This text and the other "Error while sending/posting" texts have no placeholder. The
            // underlying exception has to be logged next to them.
            return string.Format("Error while sending execution error event to server");
        }

        #endregion

        #region Method ErrorPostingContent

        /// <summary>
        /// Error while posting content file to server
        /// </summary>
        public string ErrorPostingContent()
        {
            return string.Format("Error while posting content file to server");
        }

        #endregion

        #region Method ScriptEventWithDescription

        /// <summary>
        /// SCRIPT EVENT: {0} with description {1}
        /// </summary>
        public string ScriptEventWithDescription(object param0, object param1)
        {
            // {0} is the event title and {1} its description, in that order.
            return string.Format("SCRIPT EVENT: {0} with description {1}", param0, param1);
        }

        #endregion

        #region Method ErrorSendingScriptEvent

        /// <summary>
        /// Error while sending script event to server
        /// </summary>
        public string ErrorSendingScriptEvent()
        {
            return string.Format("Error while sending script event to server");
        }

        #endregion

        #region Method ErrorSendingResult

        /// <summary>
        /// Error while sending result to server
        /// </summary>
        public string ErrorSendingResult()
        {
            return string.Format("Error while sending result to server");
        }

        #endregion

        #endregion
    }
}
