/*
 * Watchdog that ends the whole process when script heartbeats stop arriving. StartScriptGuard
 * starts a new thread, which every 3 seconds measures the time since the last
 * ScriptHeartbeatReceived call. It logs a warning once that time passes 30 seconds and calls
 * Environment.Exit with -10 once it passes 45. The heartbeat timestamp is shared under a lock,
 * while the stop flag is read between sleeps.
 */
using Engine.Resources;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;

namespace Engine.ScriptRunner.ScriptGuard
{
    public class ScriptGuard : IScriptGuard
    {
        private readonly ILogger _logger;
        private const int ScriptResponseTimeout = 45;
        private bool _isStopRequested;
        private readonly object _lockObject = new object();
        /// <summary>
        /// Set at construction, so time before StartScriptGuard or the first heartbeat counts
        /// toward the timeout.
        /// </summary>
        private DateTime _lastUpdateTime = DateTime.Now;

        public ScriptGuard(ILogger logger)
        {
            _logger = logger;
        }

        public void StartScriptGuard()
        {
            var thread = new Thread(GuardScriptExecution);
            thread.Start();
        }

        public void StopScriptGuard()
        {
            _logger.LogInformation("The script guard will be stopped");
            _isStopRequested = true;
        }

        public void ScriptHeartbeatReceived()
        {
            lock (_lockObject)
            {
                _lastUpdateTime = DateTime.Now;
            }
        }

        private void GuardScriptExecution()
        {
            while (!_isStopRequested)
            {
                int secondsSinceHeartbeat;

                lock (_lockObject)
                {
                    // The cast truncates: 45.9 seconds gives 45, which is not above the limit, so
                    // the exit happens only from 46 whole seconds.
                    secondsSinceHeartbeat = (int)(DateTime.Now - _lastUpdateTime).TotalSeconds;
                }

                if (secondsSinceHeartbeat > ScriptResponseTimeout)
                {
                    ExitWithError();
                }
                else if (secondsSinceHeartbeat > 30)
                {
                    _logger.LogWarning(string.Format("Script has been unresponsive for {0} seconds. Will be aborted on {1}", secondsSinceHeartbeat, ScriptResponseTimeout));
                }
                Thread.Sleep(3000);
            }
        }


        private void ExitWithError()
        {
            const int exitCode = -10;

            if (!Console.IsOutputRedirected)
            {
                _logger.LogWarning(string.Format("{0:s} The script became unresponsive.", DateTime.Now));
            }

            Environment.Exit(exitCode);
        }
    }
}
