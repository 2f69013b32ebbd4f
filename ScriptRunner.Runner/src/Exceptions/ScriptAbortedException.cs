using System;

namespace ScriptRunner.Runner.Exceptions
{
    /// <summary>
    /// The exception that is thrown when the script is stopped due to a timeout or other guard.
    /// Ie. this exception tells us that the script does not failed with errors, but that it was stopped before that could complete.
    /// </summary>
    public class ScriptAbortedException : Exception
    {
        /// <summary>
        /// Means the run was stopped by a guard or timeout, not that the script failed.
        /// </summary>
        public ScriptAbortedException(string errorMessage)
            : base(errorMessage)
        {
        }
    }
}
