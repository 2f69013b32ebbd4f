namespace ScriptRunner.Runner.Values
{
    /// <summary>
    /// Result of running a script.
    /// </summary>
    public class ScriptResult
    {
        /// <summary>
        /// Indicates if the script ran without errors.
        /// </summary>
        public bool ScriptRanWithoutErrors { get; }
        
        /// <summary>
        /// Error message, if the script did not run without errors.
        /// </summary>
        public string ErrorMessage { get; }

        /// <summary>
        /// Private so that a result can only be created through the two factory methods below.
        /// </summary>
        private ScriptResult(bool scriptRanWithoutErrors, string errorMessage)
        {
            ScriptRanWithoutErrors = scriptRanWithoutErrors;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// A successful result never carries an error message.
        /// </summary>
        public static ScriptResult SuccessFullResult()
        {
            return new ScriptResult(true, null);
        }

        /// <summary>
        /// The error text is stored as given, so a null or empty message still yields a failed
        /// result.
        /// </summary>
        public static ScriptResult ErrorResult(string error)
        {
            return new ScriptResult(false, error);
        }
    }
}
