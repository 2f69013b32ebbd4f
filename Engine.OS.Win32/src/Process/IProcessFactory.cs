/*
 * Contract that wraps a child process, either by launching a command line or by attaching to an
 * existing process ID.
 */
namespace Engine.OS.Win32.Process
{
    public interface IProcessFactory
    {
        IChildProcessWrapper Create(string commandLine, string arguments, string workingDirectory);

        IChildProcessWrapper Attach(int processId);
    }
}
