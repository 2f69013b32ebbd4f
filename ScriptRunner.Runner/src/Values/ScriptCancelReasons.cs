/*
 * Reasons a script was cancelled. Values start at 1, so zero is unnamed.
 */
namespace ScriptRunner.Runner.Values
{
    public enum ScriptCancelReasons
    {
        Timeout = 1,
        SessionDisconnected = 2,
    }
}
