namespace Engine.Resources
{
    public class RegistryReader
    {

        #region Text resources

        #region KeyNotFound

        /// <summary>
        /// The Key could not be found
        /// </summary>
        public string KeyNotFound()
        {
            return string.Format("The Key could not be found");
        }

        #endregion

        #region Method ValueIsEmpty

        /// <summary>
        /// The value is empty
        /// </summary>
        public string ValueIsEmpty()
        {
            return string.Format("The value is empty");
        }

        #endregion

        #region Method LogValueOfKeyInPath

        /// <summary>
        /// Registry Value {0} = {1} in path {2}
        /// </summary>
        public string LogValueOfKeyInPath(object param0, object param1, object param2)
        {
            // {0} is the value name, {1} its data and {2} the registry path.
            return string.Format("Registry Value {0} = {1} in path {2}", param0, param1, param2);
        }

        #endregion

        #region Method LogTimeStamp

        /// <summary>
        /// Value {0} time (UTC) = {1:yyyy-MM-dd HH:mm:ss.fff}
        /// </summary>
        public string LogTimeStamp(object param0, object param1)
        {
            // Same fixed date format as the other readers, without a leading space; ':' follows
            // the culture's time separator.
            return string.Format("Value {0} time (UTC) = {1:yyyy-MM-dd HH:mm:ss.fff}", param0, param1);
        }

        #endregion

        #region Method UnableToReadSystemTime

        /// <summary>
        /// Unable to read system time from path {0} in {1}: {2}
        /// </summary>
        public string UnableToReadSystemTime(object param0, object param1, object param2)
        {
            return string.Format("Unable to read system time from path {0} in {1}: {2}", param0, param1, param2);
        }

        #endregion

        #region Method UnableToReadValueOfKeyInPath

        /// <summary>
        /// Registry Value {0} = {1} in path {2}
        /// </summary>
        public string UnableToReadValueOfKeyInPath(object param0, object param1, object param2)
        {
            return string.Format("Registry Value {0} = {1} in path {2}", param0, param1, param2);
        }

        #endregion

        #region Method ReportedStartTimeTooSmall

        /// <summary>
        /// Reported start time is too small ({0:O} &lt; {1:O})
        /// </summary>
        public string ReportedStartTimeTooSmall(object param0, object param1)
        {
            // "O" is the round-trip format, so both times keep full precision and any offset or Z
            // marker. That shows how small the gap is. The '<' is literal; the summary escapes it
            // only because the summary is XML.
            return string.Format("Reported start time is too small ({0:O} < {1:O})", param0, param1);
        }

        #endregion

        #endregion
    }
}
