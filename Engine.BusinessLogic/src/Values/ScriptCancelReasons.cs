/*
 * Reasons a script run is cancelled: timeout or session disconnection, numbered from 1.
 */
namespace Engine.BusinessLogic.Values
{
    public enum ScriptCancelReasons
    {
        Timeout = 1,
        SessionDisconnected = 2
    }
}
