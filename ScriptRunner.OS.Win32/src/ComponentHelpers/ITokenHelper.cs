namespace ScriptRunner.OS.Win32.ComponentHelpers
{
    /// <summary>
    /// Helper for the access tokens of the processes a script starts, registered by the sandbox; no component asks for it.
    /// </summary>
    public interface ITokenHelper
    {
    }
}
