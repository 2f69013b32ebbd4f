/*
 * Keeps handles to started processes that are flagged for forced kill, and kills those still
 * running when KillAllCreatedProcesses is called. ProcessStarted records the handle under a lock
 * and reports every process, flagged or not, to the results service. KillAllCreatedProcesses takes
 * a snapshot and empties the list under the same lock. The kills therefore run without holding the
 * lock, and a second call finds nothing to do.
 */
using System;
using System.Collections.Generic;

using System.Diagnostics;
using System.Linq;
using ScriptRunner.Logging.Interfaces;
using ScriptRunner.OS.Win32.Process;

namespace ScriptRunner.Runner.Services
{
    public class ProcessRegistry : IProcessRegistry
    {
        private readonly IResultsReportingService _resultsReportingService;
        private readonly ILogger _logger;

        private readonly IList<Process> _createdProcesses = new List<Process>();

        public ProcessRegistry(IResultsReportingService resultsReportingService, ILogger logger)
        {
            if (resultsReportingService == null) throw new ArgumentNullException("resultsReportingService");
            if (logger == null) throw new ArgumentNullException("logger");
            
            _resultsReportingService = resultsReportingService;
            _logger = logger;
        }

        public void ProcessStarted(int processId, string processName, bool forceKillOnExit)
        {
            if (forceKillOnExit)
            {
                try
                {
                    lock (_createdProcesses)
                    {
                        // GetProcessById throws ArgumentException when no process with that id is
                        // running.
                        _createdProcesses.Add(Process.GetProcessById(processId));
                    }
                }
                catch (ArgumentException)
                {
                    // The process has already exited, so there is nothing left to kill; it is
                    // still reported.
                    _logger.Log(string.Format("Process {0} has already exited", processId));
                }
            }
            _resultsReportingService.ReportNewProcess(processId, processName, forceKillOnExit);
        }

        public void KillAllCreatedProcesses()
        {
            Process[] processes;
            lock (_createdProcesses)
            {
                processes = _createdProcesses.ToArray();
                _createdProcesses.Clear();
            }

            foreach (var process in processes)
            {
                try
                {
                    _logger.Log(string.Format("Checking process {0} {1}", process.Id, process.ProcessName));
                    // Throws when the process is gone; the catch below logs that with the
                    // exception message.
                    var currentProcess = Process.GetProcessById(process.Id);
                    // Comparing start times skips a process whose id has since been reused by
                    // another process.
                    if (!currentProcess.HasExited && currentProcess.StartTime == process.StartTime)
                    {
                        _logger.Log(string.Format("Terminating process {0}", currentProcess.Id));
                        // Kills through the handle taken at registration, not the fresh lookup.
                        process.Kill();
                    }
                    else
                    {
                        _logger.Log(string.Format("Process {0} has already exited", currentProcess.Id));
                    }
                }
                catch (Exception ex)
                {
                    // A failure with one process is logged, and the loop goes on with the rest.
                    _logger.Log(string.Format("Error while checking process {0}: {1}", process.Id, ex.Message));
                }
            }
        }
    }
}
