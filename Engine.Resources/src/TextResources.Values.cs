namespace Engine.Resources
{
    /// <summary>
    /// Validation messages for parsed result content. Texts with {0} echo the offending content
    /// back.
    /// </summary>
    public class Values
    {
        #region Text resources

        #region Method ContentMessageIsEmpty

        /// <summary>
        /// The message part of content is empty
        /// </summary>
        public string ContentMessageIsEmpty()
        {
            return string.Format("The message part of content is empty");
        }

        #endregion

        #region Method ContentScreenShotIsEmpty

        /// <summary>
        /// The screen-shot part of content is empty
        /// </summary>
        public string ContentScreenShotIsEmpty()
        {
            return string.Format("The screen-shot part of content is empty");
        }

        #endregion

        #region Method WaitingTextIsEmpty

        /// <summary>
        /// The waitingtext part of content is empty
        /// </summary>
        public string WaitingTextIsEmpty()
        {
            return string.Format("The waitingtext part of content is empty");
        }

        #endregion

        #region Method ShouldBeTabSeparatedSecondsWaitingText

        /// <summary>
        /// {0} should be a tab separated string of seconds,waitingtext
        /// </summary>
        public string ShouldBeTabSeparatedSecondsWaitingText(object param0)
        {
            // {0} is the raw content, written unchanged, so embedded tabs and line breaks appear
            // in the log as they are.
            return string.Format("{0} should be a tab separated string of seconds,waitingtext", param0);
        }

        #endregion

        #region Method ShouldBeTabSeparatedProcessIdName

        /// <summary>
        /// {0} should be a tab separated string of process-id,name
        /// </summary>
        public string ShouldBeTabSeparatedProcessIdName(object param0)
        {
            // As above, {0} is the whole raw line. The text names the two fields expected in it.
            return string.Format("{0} should be a tab separated string of process-id,name", param0);
        }

        #endregion

        #region Method ShouldBeTabSeparatedDateNameValue

        /// <summary>
        /// {0} should be a tab separated string of date,name,value
        /// </summary>
        public string ShouldBeTabSeparatedDateNameValue(object param0)
        {
            return string.Format("{0} should be a tab separated string of date,name,value", param0);
        }

        #endregion

        #region Method CannotParseProcessId

        /// <summary>
        /// The process-id part of {0} could not be parsed.
        /// </summary>
        public string CannotParseProcessId(object param0)
        {
            // {0} is the whole content, not just the failing part. The message names the field and
            // shows the text it came from. The other CannotParse texts work the same way.
            return string.Format("The process-id part of {0} could not be parsed.", param0);
        }

        #endregion

        #region Method CannotParseForceKillOnExit

        /// <summary>
        /// The forceKillOnExit part of {0} could not be parsed.
        /// </summary>
        public string CannotParseForceKillOnExit(object param0)
        {
            // "forceKillOnExit" is literal text naming the field, not a placeholder.
            return string.Format("The forceKillOnExit part of {0} could not be parsed.", param0);
        }

        #endregion

        #region Method CannotParseSeconds

        /// <summary>
        /// The seconds part of {0} could not be parsed.
        /// </summary>
        public string CannotParseSeconds(object param0)
        {
            return string.Format("The seconds part of {0} could not be parsed.", param0);
        }

        #endregion

        #region Method ProcessNameIsEmpty

        /// <summary>
        /// The process-name part of the contents was empty
        /// </summary>
        public string ProcessNameIsEmpty()
        {
            return string.Format("The process-name part of the contents was empty");
        }

        #endregion

        #region Method ContentMustHaveThreeLines

        /// <summary>
        /// The content must have three lines (title, description, screenShotPath)
        /// </summary>
        public string ContentMustHaveThreeLines()
        {
            // The three expected lines are listed in their required order.
            return string.Format("The content must have three lines (title, description, screenShotPath)");
        }

        #endregion

        #region Method EventTitleIsEmpty

        /// <summary>
        /// The title part of an event cannot be empty.
        /// </summary>
        public string EventTitleIsEmpty()
        {
            return string.Format("The title part of an event cannot be empty.");
        }

        #endregion

        #region Method EventSchreenShotIsEmpty

        /// <summary>
        /// The screen-shot part of an event cannot be empty.
        /// </summary>
        public string EventSchreenShotIsEmpty()
        {
            return string.Format("The screen-shot part of an event cannot be empty.");
        }

        #endregion

        #region Method CannotParseDate

        /// <summary>
        /// The date part of {0} could not be parsed.
        /// </summary>
        public string CannotParseDate(object param0)
        {
            return string.Format("The date part of {0} could not be parsed.", param0);
        }

        #endregion

        #region Method CannotParseDuration

        /// <summary>
        /// The duration part of {0} could not be parsed.
        /// </summary>
        public string CannotParseDuration(object param0)
        {
            return string.Format("The duration part of {0} could not be parsed.", param0);
        }

        #endregion

        #endregion
    }
}
