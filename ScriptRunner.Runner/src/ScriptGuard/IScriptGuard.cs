/*
 * Contract for starting and stopping the script guard and receiving script heartbeats.
 */
namespace ScriptRunner.Runner.ScriptGuard
{
    public interface IScriptGuard
    {
        void StartScriptGuard();

        void StopScriptGuard();

        void ScriptHeartbeatReceived();
    }
}
