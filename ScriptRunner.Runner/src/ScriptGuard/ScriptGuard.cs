/*
 * Runs a watchdog thread that ends the whole process with exit code -10 once no heartbeat has
 * arrived for more than 45 seconds. StartScriptGuard launches the thread. ScriptHeartbeatReceived
 * resets the shared last-update time under _lockObject. StopScriptGuard only raises a flag that
 * the loop reads before each check, so the thread ends within one sleep of about three seconds.
 */
using System;
using System.Threading;
using ScriptRunner.Logging.Interfaces;

namespace ScriptRunner.Runner.ScriptGuard
{
    public class ScriptGuard : IScriptGuard
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Set at construction, so idle time counts from when the guard is created, not from
        /// StartScriptGuard.
        /// </summary>
        private DateTime _lastUpdateTime = DateTime.Now;

        /// <summary>
        /// Seconds of silence after which the process is ended; warnings are logged once silence
        /// passes 30 seconds.
        /// </summary>
        private const int ScriptResponseTimeout = 45;

        private bool _isStopRequested;
        private readonly object _lockObject = new object();
        private Thread _guardThread;

        public ScriptGuard(ILogger logger)
        {
            _logger = logger;
        }

        public void StartScriptGuard()
        {
            _guardThread = new Thread(GuardScriptExecution);
            _guardThread.Start();
        }

        public void StopScriptGuard()
        {
            _logger.Log("The script guard will be stopped", LogLevels.Quiet);
            _isStopRequested = true;
        }

        public void ScriptHeartbeatReceived()
        {
            // The guard's own warnings are log lines too, but no sign of life from the script.
            if (Thread.CurrentThread == _guardThread)
                return;

            lock (_lockObject)
            {
                _lastUpdateTime = DateTime.Now;
            }
        }

        private void GuardScriptExecution()
        {
            while (!_isStopRequested)
            {
                int idle;
                lock (_lockObject)
                {
                    // Whole seconds, truncated. Checks run every three seconds, so if heartbeats
                    // stop at t=0, warnings appear from about 31 s and the exit comes between 46
                    // and 49 s.
                    idle = (int)(DateTime.Now - _lastUpdateTime).TotalSeconds;
                }

                if (idle > ScriptResponseTimeout)
                {
                    ExitWithError();
                }
                else if (idle > 30)
                {
                    _logger.Log($"Script has been unresponsive for {idle} seconds. Will be aborted on {ScriptResponseTimeout}", LogLevels.Warning);
                }
                
                Thread.Sleep(3000);
            }
        }

        private void ExitWithError()
        {
            var exitCode = -10;

            // The warning is logged only when console output is not redirected; the exit happens
            // either way.
            if (!Console.IsOutputRedirected)
            {
                _logger.Log($"{DateTime.Now:s} The script became unresponsive.", LogLevels.Warning);
            }
            
            Environment.Exit(exitCode);
        }
    }
}
