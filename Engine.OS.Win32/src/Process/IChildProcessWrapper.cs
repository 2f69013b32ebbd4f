/*
 * Contract for a child process: start it, stop it with all its children, and read its name,
 * creation time and exit state. It also lists force-killed and orphaned processes and raises
 * output and error lines as events.
 */
namespace Engine.OS.Win32.Process
{
    using System.Collections.Generic;

    public interface IChildProcessWrapper
    {
        bool ProcessHasExited { get; }

        string ProcessName { get; }

        System.DateTime? CreationTime { get; }

        int? ProcessExitCode { get; }

        System.Collections.Generic.List<string> ForceKilledProcesses { get; }

        System.Collections.Generic.List<string> OrphanedProcesses { get; }

        void StartProcess();

        void StopProcessAndAllChildren();

        event System.Diagnostics.DataReceivedEventHandler ErrorDataReceived;

        event System.Diagnostics.DataReceivedEventHandler OutputDataReceived;
    }
}
