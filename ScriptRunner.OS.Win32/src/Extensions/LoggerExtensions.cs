using Microsoft.Extensions.Logging;

namespace ScriptRunner.OS.Win32.Extensions
{
    public static class LoggerExtensions
    {
        /// <summary>
        /// A single-dot line whose only purpose is to show that a long operation is still alive.
        /// </summary>
        public static void LogHeartbeat(this ILogger logger)
        {
            logger.LogTrace(".");
        }
    }
}
