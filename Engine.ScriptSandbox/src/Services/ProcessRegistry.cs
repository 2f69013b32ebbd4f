/*
 * Tracks the processes a script starts, so that those marked for forced cleanup can be killed
 * after the script ends. ProcessStarted logs each new process and keeps a Process handle for those
 * flagged forceKillOnExit. It forwards every event to the results reporting service.
 * KillAllCreatedProcesses later takes those handles and terminates any that are still running. A
 * lock on the shared list keeps adds apart from the snapshot-and-clear.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Extensions.Logging;
using ScriptRunner.OS.Win32.Process;

namespace Engine.ScriptSandbox.Services
{
    public class ProcessRegistry : IProcessRegistry
    {
        private readonly IResultsReportingService _resultsReportingService;
        private readonly ILogger _logger;
        private readonly IList<Process> _createdProcesses = new List<Process>();

        public ProcessRegistry(IResultsReportingService resultsReportingService, ILogger logger)
        {
            if (resultsReportingService == null)
                throw new ArgumentNullException(nameof(resultsReportingService));

            if (logger == null)
                throw new ArgumentNullException(nameof(logger));

            _resultsReportingService = resultsReportingService;
            _logger = logger;
        }

        public void ProcessStarted(int processId, string processName, bool forceKillOnExit)
        {
            var forceKillText = forceKillOnExit ? " It will be cleaned up after the script ends." : "";
            _logger.LogInformation($"The script created a new process: {processId}:{processName}.{forceKillText}");

            if (forceKillOnExit)
            {
                try
                {
                    lock (_createdProcesses)
                    {
                        // GetProcessById throws ArgumentException when no process with that id is
                        // running. This counts as an early exit, so the process is not tracked.
                        _createdProcesses.Add(Process.GetProcessById(processId));
                    }
                }
                catch (ArgumentException)
                {
                    _logger.LogInformation($"Process {processId} has already exited");
                }
            }

            _resultsReportingService.ReportNewProcess(processId, processName, forceKillOnExit);
        }

        public void KillAllCreatedProcesses()
        {
            Process[] createdProcessesToProcess;
            lock (_createdProcesses)
            {
                // Copying and clearing under the lock lets the slow kill loop run unlocked, and a
                // later call does not revisit the same handles.
                createdProcessesToProcess = _createdProcesses.ToArray();
                _createdProcesses.Clear();
            }

            foreach (var process in createdProcessesToProcess.Where(p => !p.HasExited))
            {
                try
                {
                    _logger.LogInformation($"Checking process {process.Id} {process.ProcessName}");
                    Process runningProcess = Process.GetProcessById(process.Id);

                    // Re-reading by id and comparing start times guards against a reused id: a
                    // different process holding the same id has a different StartTime and is left
                    // alone.
                    if (!runningProcess.HasExited && runningProcess.StartTime == process.StartTime)
                    {
                        _logger.LogInformation($"Terminating process {runningProcess.Id}");
                        process.Kill();
                    }
                    else
                    {
                        _logger.LogInformation($"Process {runningProcess.Id} has already exited");
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one process is logged, and the loop moves on to the rest.
                    _logger.LogInformation($"{process.Id}: {ex.Message}");
                }
            }
        }
    }
}
