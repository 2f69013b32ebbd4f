namespace Engine.Resources
{
    /// <summary>
    /// Texts for locating the Windows session and querying its protocol data.
    /// </summary>
    public class WindowsSession
    {
        #region Text resources

        #region Method FoundSessionName

        /// <summary>
        /// Found session name {0}
        /// </summary>
        public string FoundSessionName(object param0)
        {
            return string.Format("Found session name {0}", param0);
        }

        #endregion

        #region Method ProtocolHasNoPredefinedArguments

        /// <summary>
        /// Protocol {0} does not have predefined arguments
        /// </summary>
        public string ProtocolHasNoPredefinedArguments(object param0)
        {
            return string.Format("Protocol {0} does not have predefined arguments", param0);
        }

        #endregion

        #region Method CheckingProtocolForValidWmiQuery

        /// <summary>
        /// Checking protocol {0} for valid WMI query
        /// </summary>
        public string CheckingProtocolForValidWmiQuery(object param0)
        {
            // {0} is the protocol. The same label appears in QueryOfProtocolFailedWithException.
            return string.Format("Checking protocol {0} for valid WMI query", param0);
        }

        #endregion

        #region Method WmiPropertyValueNotPresentInResults

        /// <summary>
        /// Value {0} was not present in the results
        /// </summary>
        public string WmiPropertyValueNotPresentInResults(object param0)
        {
            // {0} is the WMI property name looked up in the query results.
            return string.Format("Value {0} was not present in the results", param0);
        }

        #endregion

        #region Method QueryOfProtocolFailedWithException

        /// <summary>
        /// Query of protocol {0} failed with exception {1}
        /// </summary>
        public string QueryOfProtocolFailedWithException(object param0, object param1)
        {
            // {1} is written through ToString, so an exception brings its type, message and stack
            // trace.
            return string.Format("Query of protocol {0} failed with exception {1}", param0, param1);
        }

        #endregion

        #region Method PressEnterToExit

        /// <summary>
        /// Press ENTER to exit
        /// </summary>
        public string PressEnterToExit()
        {
            // Console prompt with no placeholder.
            return string.Format("Press ENTER to exit");
        }

        #endregion

        #endregion
    }
}
