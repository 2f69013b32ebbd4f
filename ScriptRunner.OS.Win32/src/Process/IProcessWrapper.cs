using System;

namespace ScriptRunner.OS.Win32.Process
{
    /// <summary>
    /// An application process that the script starts or attaches to, with its main window.
    /// </summary>
    public interface IProcessWrapper
    {
        /// <summary>
        /// Null until the process is started or attached.
        /// </summary>
        int? ProcessId { get; }

        string ProcessName { get; }

        string ProcessExecutablePath { get; }

        /// <summary>
        /// IntPtr.Zero while the process has no window.
        /// </summary>
        IntPtr MainWindowHandle { get; }

        bool ProcessHasExited { get; }

        /// <summary>
        /// Throws unless the process has exited.
        /// </summary>
        int ProcessExitCode { get; }

        /// <summary>
        /// True when the started process launched another process that owns the main window.
        /// </summary>
        bool UsesLauncherProcess { get; }

        /// <summary>
        /// Attaches to an already running application whose main window matches the options; false when there is none.
        /// </summary>
        bool AttachIfProcessAlreadyRunning(ProcessStartOptions options);

        /// <summary>
        /// Starts the process and registers it; with options, waits for its main window and throws when it does not
        /// appear in time, unless <paramref name="continueOnError"/> is set. With it set, a program that can't be started
        /// is logged and no process is kept.
        /// </summary>
        void StartProcess(ProcessStartOptions options, bool continueOnError, bool forceKillOnExit);

        /// <summary>
        /// Asks the process to end.
        /// </summary>
        void TryStopProcess();

        /// <summary>
        /// Kills the process.
        /// </summary>
        void ForceStopProcess();

        /// <summary>
        /// Ends a <see cref="StartProcess"/> that is still waiting for the main window.
        /// </summary>
        void CancelStartProcess();
    }
}
