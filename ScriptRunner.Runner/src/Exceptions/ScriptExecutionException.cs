using System;

namespace ScriptRunner.Runner.Exceptions
{
    /// <summary>
    /// The exception that occurs when the script itself fails to execute/complete.
    /// </summary>
    public class ScriptExecutionException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptExecutionException" /> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public ScriptExecutionException(string message)
            : base(message)
        { }
    }
}
