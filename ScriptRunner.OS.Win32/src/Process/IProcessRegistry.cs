namespace ScriptRunner.OS.Win32.Process
{
    /// <summary>
    /// Keeps the processes a script run started, so that those marked for it are killed when the run ends.
    /// </summary>
    public interface IProcessRegistry
    {
        void ProcessStarted(int processId, string processName, bool forceKillOnExit);

        void KillAllCreatedProcesses();
    }
}
