namespace ScriptRunner.OS.Win32.Process
{
    public interface IProcessFactory
    {
        /// <summary>
        /// A process to start later from <paramref name="commandLine"/> (the program, then its arguments).
        /// </summary>
        IProcessWrapper Create(string commandLine, string workingFolder);

        /// <summary>
        /// The running process with this id.
        /// </summary>
        IProcessWrapper Attach(int processId);
    }
}
