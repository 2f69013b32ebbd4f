using System;

namespace ScriptRunner.Runner.Exceptions
{
    /// <summary>
    /// The exception that is thrown when the script is not setup correctly.
    /// </summary>
    public class ScriptInitializationException : Exception
    {
        /// <summary>
        /// Means the setup was wrong before the script ran.
        /// </summary>
        public ScriptInitializationException(string errorMessage)
            : base(errorMessage)
        {
        }
    }
}
