using System;

namespace ScriptRunner.Logging.Interfaces
{
    /// <summary>
    /// The script runner's log; every line it writes raises <see cref="OnLogMessage"/>.
    /// </summary>
    public interface ILogger
    {
        event EventHandler OnLogMessage;

        void Log(string message);

        void Log(string message, LogLevels level);

        void LogError(string errorMessage);

        /// <summary>
        /// Tells listeners that a long operation is still alive.
        /// </summary>
        void LogHeartbeat();
    }
}
