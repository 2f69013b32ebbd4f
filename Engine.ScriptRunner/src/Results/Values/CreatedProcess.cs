/*
 * Timestamped result that records a process by id and name, plus a KillOnExit flag.
 */
namespace Engine.ScriptRunner.Results.Values
{
    public class CreatedProcess : ResultBase
    {
        public int ProcessId { get; set; }

        public string Name { get; set; }

        public bool KillOnExit { get; set; }
    }
}
