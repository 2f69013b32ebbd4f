/*
 * Declares starting and stopping a script guard and passing script heartbeats to it.
 */
namespace Engine.ScriptRunner.ScriptGuard {
    public interface IScriptGuard {
        void StartScriptGuard ();
        void StopScriptGuard ();

        void ScriptHeartbeatReceived ();
    }
}
