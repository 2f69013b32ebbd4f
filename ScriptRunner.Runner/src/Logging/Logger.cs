/*
 * Writes log lines to the console and raises OnLogMessage after each write, so listeners learn
 * that logging happened. Ordinary messages go to standard output as timestamp, level and text.
 * Errors go to standard error. When output is not redirected, lines are coloured and the console
 * colour is reset afterwards.
 */
using ScriptRunner.Logging.Interfaces;
using System;

namespace ScriptRunner.Runner.Logging
{
    public class Logger : ILogger
    {
        public Logger()
        {
        }

        public event EventHandler OnLogMessage;

        public void Log(string message)
        {
            Log(message, LogLevels.Verbose);
        }

        public void Log(string message, LogLevels level)
        {
            var timestamp = GetLogPrefix();

            // Colour is only applied on an interactive console; redirected output receives plain
            // text.
            if (!Console.IsOutputRedirected)
                SetTextColorFromLogLevel(level);

            Console.WriteLine($"{timestamp}{level}\t{message}");

            if (!Console.IsOutputRedirected)
                Console.ResetColor();

            // The event carries only EventArgs.Empty, not the message, so a listener knows that
            // something was logged but not what.
            OnLogMessage?.Invoke(this, EventArgs.Empty);
        }

        public void LogError(string errorMessage)
        {
            // Unlike Log, which always adds a prefix, this adds a timestamp only when output is
            // not redirected. Redirected error lines therefore have none.
            var timestamp = "";
            if (!Console.IsOutputRedirected)
            {
                Console.ForegroundColor = ConsoleColor.Red;
                timestamp = $"{DateTime.Now:s}  ";
            }

            Console.Error.WriteLine(timestamp + errorMessage);

            if(!Console.IsOutputRedirected)
                Console.ResetColor();

            OnLogMessage?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The heartbeat is a Verbose "." line. Its value to callers such as Window.DumpHierarchy
        /// is that it still raises OnLogMessage.
        /// </summary>
        public void LogHeartbeat()
        {
            Log(".");
        }

        private string GetLogPrefix()
        {
            var timestamp = "";

            // Redirected output gets a tab after the sortable timestamp so fields split cleanly; a
            // console gets two spaces instead.
            if (Console.IsOutputRedirected)
                timestamp = $"{DateTime.Now:s}\t";
            else
                timestamp = $"{DateTime.Now:s}  ";

            return timestamp;
        }

        private static void SetTextColorFromLogLevel(LogLevels level)
        {
            // Any level not listed leaves the current console colour unchanged.
            switch (level)
            {
                case LogLevels.Verbose:
                    Console.ForegroundColor = ConsoleColor.Gray;
                    break;
                case LogLevels.Important:
                    Console.ForegroundColor = ConsoleColor.Green;
                    break;
                case LogLevels.Error:
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    break;
            }
        }

        private void InvokeOnLogMessage() => OnLogMessage?.Invoke(this, EventArgs.Empty);
    }
}
