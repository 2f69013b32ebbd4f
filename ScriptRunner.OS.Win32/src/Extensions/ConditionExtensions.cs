using System;
using System.Diagnostics;
using System.Threading;

namespace ScriptRunner.OS.Win32.Extensions
{
    public static class ConditionExtensions
    {
        private const int PollIntervalMilliseconds = 200;
        private const int HeartbeatIntervalSeconds = 5;

        /// <summary>
        /// Polls <paramref name="condition"/> until it holds or <paramref name="timeoutSec"/> seconds have passed (0 waits
        /// without end), calling <paramref name="heartbeat"/> every few seconds meanwhile. Returns whether the condition held.
        /// </summary>
        public static bool WaitUntilTrue(this Func<bool> condition, int timeoutSec, Action heartbeat = null)
        {
            var stopwatch = Stopwatch.StartNew();
            var nextHeartbeat = TimeSpan.FromSeconds(HeartbeatIntervalSeconds);

            while (!condition())
            {
                if (timeoutSec > 0 && stopwatch.Elapsed >= TimeSpan.FromSeconds(timeoutSec))
                {
                    return false;
                }

                if (stopwatch.Elapsed >= nextHeartbeat)
                {
                    heartbeat?.Invoke();
                    nextHeartbeat += TimeSpan.FromSeconds(HeartbeatIntervalSeconds);
                }

                Thread.Sleep(PollIntervalMilliseconds);
            }

            return true;
        }
    }
}
