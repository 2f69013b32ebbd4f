/*
 * Wraps one operating-system process, either attached by id or started from a command line with
 * redirected standard streams, and can later kill it together with the descendants it spawned.
 * Output and error handlers can be subscribed before the process exists: they are kept in delegate
 * fields and wired to the process when StartProcess creates it. StopProcessAndAllChildren walks
 * the process tree through WMI and kills descendants depth-first before the process itself. It
 * records each name in ForceKilledProcesses or, when killing fails, in OrphanedProcesses. The id
 * and start time captured by a constructor or by StartProcess drive that walk.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using Microsoft.Extensions.Logging;

namespace Engine.OS.Win32.Process
{
    using Process = System.Diagnostics.Process;

    public class ChildProcessWrapper : IChildProcessWrapper
    {
        private readonly ILogger _logger;
        private Process _internalProcess;
        private readonly ProcessStartInfo _processStartInfo;
        private int _processId;
        private DateTime _processStartTime;
        private string _processName;
        private DataReceivedEventHandler _errorDataReceived;
        private DataReceivedEventHandler _outputDataReceived;
        /// <summary>
        /// Names of processes this wrapper killed, appended by both kill paths; nothing here clears
        /// the list, so repeated stops accumulate entries and the same name can appear more than
        /// once.
        /// </summary>
        public List<string> ForceKilledProcesses { get; } = new List<string>();
        public List<string> OrphanedProcesses { get; } = new List<string>();

        /// <summary>
        /// Attaches to a running process by id. If the lookup or reading its name or start time
        /// fails, the error is only logged at debug level and the id is still stored. Whatever was
        /// not read stays at its default, so ProcessHasExited reports true when no process object
        /// was obtained.
        /// </summary>
        public ChildProcessWrapper(int processId, ILogger logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _logger = logger;
            try
            {
                _internalProcess = Process.GetProcessById(processId);
                _processName = _internalProcess.ProcessName;
                _processStartTime = _internalProcess.StartTime;
            }
            catch (Exception ex)
            {
                _logger.LogDebug($"Could not attach to process {processId}: {ex.Message}");
            }

            _processId = processId;
            _processStartInfo = null;
        }

        /// <summary>
        /// Prepares, but does not start, a process: no shell and no window, with all three standard
        /// streams redirected so output can be read asynchronously. A blank or whitespace working
        /// directory leaves the default in place.
        /// </summary>
        public ChildProcessWrapper(string commandLine, string arguments, string workingDirectory, ILogger logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _logger = logger;
            _processStartInfo = new ProcessStartInfo(commandLine)
            {
                Arguments = arguments, 
                UseShellExecute = false,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Normal,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                RedirectStandardInput = true
            };

            if (!string.IsNullOrWhiteSpace(workingDirectory))
            {
                _processStartInfo.WorkingDirectory = workingDirectory;
            }
        }

        /// <summary>
        /// Refresh discards cached process state before HasExited is read; with no process object
        /// the wrapper counts as exited.
        /// </summary>
        public bool ProcessHasExited
        {
            get
            {
                if (_internalProcess == null)
                {
                    return true;
                }

                _internalProcess.Refresh();
                return _internalProcess.HasExited;
            }
        }

        /// <summary>
        /// Once the process has exited, or none is held, this falls back to the name cached by the
        /// attaching constructor; the starting constructor never fills that cache, so in that case
        /// it yields null.
        /// </summary>
        public string ProcessName => _internalProcess == null || _internalProcess.HasExited ? _processName : _internalProcess.ProcessName;

        public DateTime? CreationTime => _internalProcess == null || _internalProcess.HasExited ? null : (DateTime?)_internalProcess.StartTime;

        /// <summary>
        /// Null only when no process object is held; on a process that is still running,
        /// Process.ExitCode throws instead of returning a value.
        /// </summary>
        public int? ProcessExitCode
        {
            get
            {
                if (_internalProcess == null)
                {
                    return null;
                }

                _internalProcess.Refresh();
                return _internalProcess.ExitCode;
            }
        }

        /// <summary>
        /// Each handler is kept in _errorDataReceived so StartProcess can attach it to a process
        /// created later, and it is also attached at once when a process already exists; removal
        /// undoes both.
        /// </summary>
        public event DataReceivedEventHandler ErrorDataReceived
        {
            add
            {
                _errorDataReceived += value;
                if (_internalProcess != null)
                {
                    _internalProcess.ErrorDataReceived += value;
                }
            }
            remove
            {
                _errorDataReceived -= value;
                if (_internalProcess != null)
                {
                    _internalProcess.ErrorDataReceived -= value;
                }
            }
        }

        /// <summary>
        /// Same pattern as ErrorDataReceived, stored in _outputDataReceived for a later
        /// StartProcess.
        /// </summary>
        public event DataReceivedEventHandler OutputDataReceived
        {
            add
            {
                _outputDataReceived += value;
                if (_internalProcess != null)
                {
                    _internalProcess.OutputDataReceived += value;
                }
            }
            remove
            {
                _outputDataReceived -= value;
                if (_internalProcess != null)
                {
                    _internalProcess.OutputDataReceived -= value;
                }
            }
        }

        public void StartProcess()
        {
            _internalProcess = Process.Start(_processStartInfo);
            if (_internalProcess != null)
            {
                _processId = _internalProcess.Id;
                // Local clock time taken after Start returns; it becomes the lower bound that
                // KillAllProcessesSpawnedBy uses to tell real children from unrelated processes
                // listing the same parent id.
                _processStartTime = DateTime.Now;
                if (_outputDataReceived != null)
                {
                    _internalProcess.OutputDataReceived += _outputDataReceived;
                }

                if (_errorDataReceived != null)
                {
                    _internalProcess.ErrorDataReceived += _errorDataReceived;
                }

                // Handlers are attached before asynchronous reading begins so no early line is
                // missed; the Data events fire only after these calls.
                _internalProcess.BeginOutputReadLine();
                _internalProcess.BeginErrorReadLine();
            }
        }

        public void StopProcessAndAllChildren()
        {
            // The id stands in as the name in log and orphan entries until the real name is read
            // just before the kill.
            var processName = _processId.ToString();
            try
            {
                if (ProcessHasExited)
                {
                    return;
                }

                // Kill child processes
                try
                {
                    KillAllProcessesSpawnedBy((uint) _processId, _processStartTime);
                }
                catch (NotImplementedException ex)
                {
                    // Mono's System.Management lists no processes: the process itself is still stopped below.
                    _logger.LogWarning($"Could not list the child processes of {processName}: {ex.Message}");
                }

                // The process itself may be killed by the child as well.
                if (_internalProcess != null && !_internalProcess.HasExited)
                {
                    processName = _internalProcess.ProcessName;
                    _logger.LogInformation($"Attempting to kill process {processName}");
                    _internalProcess.Kill();
                    ForceKilledProcesses.Add(processName);
                    // Kill only requests termination; waiting up to 10 000 ms (10 s) gives the
                    // exit time to complete before the object is disposed below.
                    _internalProcess.WaitForExit((int) TimeSpan.FromSeconds(10).TotalMilliseconds);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, $"Could not kill process {processName}: {ex.Message}");
                // Any failure, including one from the exited check or from the child walk, ends
                // here and marks the process as orphaned under whatever name was known at that
                // point.
                OrphanedProcesses.Add(processName);
            }

            _internalProcess?.Dispose();
        }

        /// <summary>
        /// Recursively kills each process whose WMI ParentProcessId equals processId and whose
        /// creation time is later than parentStartTime, handling that child's own children first
        /// with the child's creation time as their bound. Example: with the parent started at
        /// 10:00:00, a process listing it as parent but created at 09:59:58 is skipped, since it
        /// predates the parent and must belong to an earlier holder of the same id. A failed kill
        /// is recorded and the loop goes on with the next child.
        /// </summary>
        private void KillAllProcessesSpawnedBy(uint processId, DateTime parentStartTime)
        {
            using (var searcher = new ManagementObjectSearcher(
                "SELECT * " +
                "FROM Win32_Process " +
                "WHERE ParentProcessId=" + processId.ToString()))
            {
                var managementObjectCollection = searcher.Get();
                foreach (ManagementObject currentObj in managementObjectCollection)
                {
                    uint childProcessId = (uint) currentObj["ProcessId"];
                    string childProcessName = (string) currentObj["Caption"];
                    // CreationDate is a WMI DMTF datetime string; the converter turns it into
                    // local time, matching the local times used for the parent bound.
                    DateTime childCreationTime = ManagementDateTimeConverter.ToDateTime(currentObj["CreationDate"].ToString());
                    if (childCreationTime > parentStartTime)
                    {
                        KillAllProcessesSpawnedBy(childProcessId, childCreationTime);
                        try
                        {
                            _logger.LogInformation($"Attempting to kill child process {childProcessId}({childProcessName})");
                            Process.GetProcessById((int) childProcessId).Kill();
                            ForceKilledProcesses.Add(childProcessName);
                        }
                        catch (Exception ex)
                        {
                            _logger.LogWarning($"Could not kill process {childProcessName}: {ex.Message}");
                            OrphanedProcesses.Add(childProcessName);
                        }
                    }
                }
            }
        }
    }
}
