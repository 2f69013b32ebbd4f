/*
 * Log text paired with a logging level; unlike the other results, it has no timestamp.
 */
using Microsoft.Extensions.Logging;

namespace Engine.ScriptRunner.Results.Values
{
    public class LogMessage
    {
        public string MessageText { get; set; }

        public LogLevel Level { get; set; }
    }
}
