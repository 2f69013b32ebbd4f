/*
 * Outcome of a script run. Values start at 1, so 0 is unnamed.
 */
namespace Engine.ScriptSandbox.ScriptRunning
{
    public enum ScriptResult
    {
        Ended = 1,
        EndedWithErrors = 2,
        Abandoned = 3,
        Undefined = 4
    }
}
