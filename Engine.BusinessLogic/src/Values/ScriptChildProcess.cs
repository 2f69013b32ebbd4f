/*
 * Immutable record of a script's child process: its process id, its name and its ForceKillOnExit
 * flag.
 */
namespace Engine.BusinessLogic.Values
{
    public class ScriptChildProcess
    {

        public ScriptChildProcess(int processId, string name, bool forceKillOnExit)
        {
            ProcessId = processId;
            Name = name;
            ForceKillOnExit = forceKillOnExit;
        }
        public int ProcessId { get; }

        public string Name { get; }

        public bool ForceKillOnExit { get; }
    }
}
