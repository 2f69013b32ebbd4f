/*
 * Finds the earliest-started process in a given session whose name matches any entry of a
 * semicolon-separated list, and reports its start time in UTC.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Engine.Resources;
using Microsoft.Extensions.Logging;

namespace Engine.OS.Win32.Process
{
    using Process = System.Diagnostics.Process;

    public class ProcessReader : IProcessReader
    {
        #region Members
        private readonly ILogger<ProcessReader> _logger;
        #endregion

        #region Constructor
        public ProcessReader(ILogger<ProcessReader> logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _logger = logger;
        }
        #endregion

        #region public Members
        /// <summary>
        /// Ordering by start time puts the oldest match first; returns null when nothing matches.
        /// Example: "cmd;powershell" with session 1 matches either name in session 1.
        /// </summary>
        public DateTime? GetFirstProcessStartTimeInCurrentSession(string processName, int sessionId)
        {
            var foundProcess = Process.GetProcesses()
                .Where(p => ProcessMatchesNameAndSessionId(p, processName, sessionId))
                .OrderBy(GetProcessStartTime)
                .FirstOrDefault();
            return foundProcess?.StartTime.ToUniversalTime();
        }
        #endregion

        #region Private Members
        private static bool ProcessMatchesNameAndSessionId(Process process, string processName, int sessionId)
        {
            try
            {
                // Session is compared first; the name must equal a whole list entry, ignoring
                // case, not just a part of one.
                return process.SessionId == sessionId && processName
                           .Split(';')
                           .Any(p => p.Equals(process.ProcessName, StringComparison.InvariantCultureIgnoreCase));
            }
            catch (InvalidOperationException)
            {
                // Under Mono a process that ended while the list was read answers neither its session nor its name.
                return false;
            }
        }

        /// <summary>
        /// An unreadable start time becomes DateTime.MaxValue, so that process sorts after every
        /// readable one instead of aborting the query; the error is logged.
        /// </summary>
        private DateTime GetProcessStartTime(Process process)
        {
            try
            {
                return process.StartTime;
            }
            catch (Exception ex)
            {
                _logger.LogError(TextResources.Process.UnableToReadProcessStartTime(ex.Message));
                return DateTime.MaxValue;
            }
        }
        #endregion
    }
}
