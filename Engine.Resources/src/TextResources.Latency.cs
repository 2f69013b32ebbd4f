namespace Engine.Resources
{
    /// <summary>
    /// Latency messages. Rdp, Udp and Tcp return fixed protocol labels with no placeholders. They
    /// are suited to the {0} slots of the other texts in this class.
    /// </summary>
    public class Latency
    {
        #region Text resources

        #region Method StartingLatencyMeasurements

        /// <summary>
        /// Starting latency measurements
        /// </summary>
        public string StartingLatencyMeasurements()
        {
            return string.Format("Starting latency measurements");
        }

        #endregion

        #region Method StoppingLatencyMeasurements

        /// <summary>
        /// Stopping latency measurements
        /// </summary>
        public string StoppingLatencyMeasurements()
        {
            return string.Format("Stopping latency measurements");
        }

        #endregion

        #region Method IgnoringLatencyWhenSessionNotRunning

        /// <summary>
        /// Received latency while session was not running. Ignoring
        /// </summary>
        public string IgnoringLatencyWhenSessionNotRunning()
        {
            return string.Format("Received latency while session was not running. Ignoring");
        }

        #endregion

        #region Method ReportedLatencyValues

        /// <summary>
        /// Reported latency of {0} with max of {1}
        /// </summary>
        public string ReportedLatencyValues(object param0, object param1)
        {
            // Both values use the current culture, and no unit is added. With 12.5 and 40 the text
            // reads "Reported latency of 12.5 with max of 40". Under a decimal-comma culture it
            // shows "12,5".
            return string.Format("Reported latency of {0} with max of {1}", param0, param1);
        }

        #endregion

        #region Method ErrorReportingLatency

        /// <summary>
        /// Error while reporting latency: {0}
        /// </summary>
        public string ErrorReportingLatency(object param0)
        {
            return string.Format("Error while reporting latency: {0}", param0);
        }

        #endregion

        #region Method LatencyWillNotBeReported

        /// <summary>
        /// Latency will not be reported
        /// </summary>
        public string LatencyWillNotBeReported()
        {
            return string.Format("Latency will not be reported");
        }

        #endregion

        #region Method ErrorCreatingWmiQueryForProtocol

        /// <summary>
        /// Error while creating the WMI Query services for {0}: {1}
        /// </summary>
        public string ErrorCreatingWmiQueryForProtocol(object param0, object param1)
        {
            // {0} names the protocol, for example the result of Rdp(), and {1} is the failure.
            return string.Format("Error while creating the WMI Query services for {0}: {1}", param0, param1);
        }

        #endregion

        #region Method WindowsDetectedUsingWmiQueryWithoutSessionNameFilter

        /// <summary>
        /// Windows 7 detected, using WMI query without session name filter
        /// </summary>
        public string WindowsDetectedUsingWmiQueryWithoutSessionNameFilter()
        {
            // The OS version is fixed in the text, not passed in, so this message fits only that
            // one platform case.
            return string.Format("Windows 7 detected, using WMI query without session name filter");
        }

        #endregion

        #region Method Rdp

        /// <summary>
        /// RDP
        /// </summary>
        public string Rdp()
        {
            // The label is upper case and is inserted as is. For example,
            // SwitchingLatencyMeasurement(Rdp()) gives "Switching latency measurement to RDP".
            return string.Format("RDP");
        }

        #endregion

        #region Method Udp

        /// <summary>
        /// UDP
        /// </summary>
        public string Udp()
        {
            return string.Format("UDP");
        }

        #endregion

        #region Method Tcp

        /// <summary>
        /// TCP
        /// </summary>
        public string Tcp()
        {
            return string.Format("TCP");
        }

        #endregion

        #region Method SwitchingLatencyMeasurement

        /// <summary>
        /// Switching latency measurement to {0}
        /// </summary>
        public string SwitchingLatencyMeasurement(object param0)
        {
            return string.Format("Switching latency measurement to {0}", param0);
        }

        #endregion

        #region Method NoPredefinedSingleValueQueryExistsForProtocol

        /// <summary>
        /// No predefined single value query exists for protocol {0}
        /// </summary>
        public string NoPredefinedSingleValueQueryExistsForProtocol(object param0)
        {
            return string.Format("No predefined single value query exists for protocol {0}", param0);
        }

        #endregion

        #region Method ErrorReadingProtocolCounter

        /// <summary>
        /// Error while reading {0} counter: {1}
        /// </summary>
        public string ErrorReadingProtocolCounter(object param0, object param1)
        {
            // {0} is the protocol label and {1} the error. With Tcp() the text reads "Error while
            // reading TCP counter: ...".
            return string.Format("Error while reading {0} counter: {1}", param0, param1);
        }

        #endregion

        #region Method LatencyWillBeReportedForProtocol

        /// <summary>
        /// Latency will be reported for {0}
        /// </summary>
        public string LatencyWillBeReportedForProtocol(object param0)
        {
            return string.Format("Latency will be reported for {0}", param0);
        }

        #endregion

        #region Method StoppedRecordingLatency

        /// <summary>
        /// Stopped recording latency
        /// </summary>
        public string StoppedRecordingLatency()
        {
            return string.Format("Stopped recording latency");
        }

        #endregion

        #region Method ErrorReadingLatency

        /// <summary>
        /// Error reading latency: {0}
        /// </summary>
        public string ErrorReadingLatency(object param0)
        {
            return string.Format("Error reading latency: {0}", param0);
        }

        #endregion

        #region Method ErrorReadingLatencyTitle

        /// <summary>
        /// Error reading latency
        /// </summary>
        public string ErrorReadingLatencyTitle()
        {
            return string.Format("Error reading latency");
        }

        #endregion

        #region Method  ErrorReportingLatencyMeasurementFailedEvent

        /// <summary>
        /// An error occurred while reporting LatencyMeasurementFailedEvent: {0}
        /// </summary>
        public string ErrorReportingLatencyMeasurementFailedEvent(object param0)
        {
            // The event type name is literal text, not a placeholder. Renaming that type leaves
            // this message unchanged.
            return string.Format("An error occurred while reporting LatencyMeasurementFailedEvent: {0}", param0);
        }

        #endregion

        #region Method LatencyWillNotBeReportedForLoadtests

        /// <summary>
        /// Latency will not be reported for load tests
        /// </summary>
        public string LatencyWillNotBeReportedForLoadtests()
        {
            return string.Format("Latency will not be reported for load tests");
        }
        #endregion

        #endregion
    }
}
