namespace Engine.Resources
{
    public class LoginTimes
    {
        #region Text resources

        #region Method StartReading

        /// <summary>
        /// Start reading login times
        /// </summary>
        public string StartReading()
        {
            return string.Format("Start reading login times");
        }

        #endregion

        #region Method FinishedReading

        /// <summary>
        /// Finished reading login times
        /// </summary>
        public string FinishedReading()
        {
            return string.Format("Finished reading login times");
        }

        #endregion

        #region Method ErrorWhileReadingLoginStep

        /// <summary>
        /// An error occured while reading login step {0}: {1}
        /// </summary>
        public string ErrorWhileReadingLoginStep(object param0, object param1)
        {
            return string.Format("An error occured while reading login step {0}: {1}", param0, param1);
        }

        #endregion

        #region Method LoginStepWasNotRead

        /// <summary>
        /// The step {0} could not be read and will not be reported
        /// </summary>
        public string LoginStepWasNotRead(object param0)
        {
            return string.Format("The step {0} could not be read and will not be reported", param0);
        }

        #endregion

        #region Method RetryingLoginStep

        /// <summary>
        /// The step {0} could not be read, retrying
        /// </summary>
        public string RetryingLoginStep(object param0)
        {
            return string.Format("The step {0} could not be read, retrying", param0);
        }

        #endregion

        #region Method NegativeLoginStepResult

        /// <summary>
        /// Negative login time found ({1}) for login step {0}, it will not be reported.
        /// </summary>
        public string NegativeLoginStepResult(object param0, object param1)
        {
            // Placeholders appear out of order. {1} is the negative time and {0} the step, yet
            // arguments are still passed as (step, time). With ("Logon", -250) the text reads
            // "Negative login time found (-250) for login step Logon, ...".
            return string.Format("Negative login time found ({1}) for login step {0}, it will not be reported.", param0, param1);
        }

        #endregion

        #region Method LogLoginStepValue

        /// <summary>
        /// Login step {0} has value {1}
        /// </summary>
        public string LogLoginStepValue(object param0, object param1)
        {
            return string.Format("Login step {0} has value {1}", param0, param1);
        }

        #endregion

        #region Method UsingShellprocess

        /// <summary>
        /// Using shell process {0}
        /// </summary>
        public string UsingShellprocess(object param0)
        {
            return string.Format("Using shell process {0}", param0);
        }

        #endregion

        #region Method LogTimeStamp

        /// <summary>
        /// Local UTC time of {0}: {1: yyyy-MM-dd HH:mm:ss.fff}
        /// </summary>
        public string LogTimeStamp(object param0, object param1)
        {
            // The space after the colon in "{1: yyyy...}" belongs to the custom date format and is
            // printed, so two spaces come before the date. A non-date argument such as a string
            // ignores the format and is written as is.
            return string.Format("Local UTC time of {0}: {1: yyyy-MM-dd HH:mm:ss.fff}", param0, param1);
        }

        #endregion

        #endregion
    }
}
