namespace Engine.Resources
{
    public class LoginTimesReporter
    {
        #region Text resources

        #region Method ReadingLoginTimes

        /// <summary>
        /// Reading login times
        /// </summary>
        public string ReadingLoginTimes()
        {
            return string.Format("Reading login times");
        }

        #endregion

        #region Method NoConnectonStartTimeSet

        /// <summary>
        /// The connection start time was not set in the session request
        /// </summary>
        public string NoConnectonStartTimeSet()
        {
            return string.Format("The connection start time was not set in the session request");
        }

        #endregion

        #region Method LogConnectionTime

        /// <summary>
        /// The connection start time (local UTC) is {0: yyyy-MM-dd HH:mm:ss.fff}
        /// </summary>
        public string LogConnectionTime(object param0)
        {
            // This fixed custom format gives 24-hour time with milliseconds. Its ':' is replaced
            // by the culture's time separator, and the leading space inside the format is printed
            // as well.
            return string.Format("The connection start time (local UTC) is {0: yyyy-MM-dd HH:mm:ss.fff}", param0);
        }

        #endregion

        #region Method ErrorReadingLoginTimes

        /// <summary>
        /// An error occurred while reading login times: {0}
        /// </summary>
        public string ErrorReadingLoginTimes(object param0)
        {
            // The exception text in {0} goes into the message. ErrorReadingLoginTimesTitle below
            // gives the same wording without the detail.
            return string.Format("An error occurred while reading login times: {0}", param0);
        }

        #endregion

        #region Method ErrorReadingLoginTimesTitle

        /// <summary>
        /// An error occurred while reading login times
        /// </summary>
        public string ErrorReadingLoginTimesTitle()
        {
            return string.Format("An error occurred while reading login times");
        }

        #endregion

        #region Method ErrorReportingLoginTimeMeasurementFailedEvent

        /// <summary>
        /// An error occurred while reporting LoginTimeMeasurementFailedEvent: {0}
        /// </summary>
        public string ErrorReportingLoginTimeMeasurementFailedEvent(object param0)
        {
            // The event type name is literal text, so it does not follow a rename of that type.
            return string.Format("An error occurred while reporting LoginTimeMeasurementFailedEvent: {0}", param0);
        }

        #endregion

        #endregion
    }
}
