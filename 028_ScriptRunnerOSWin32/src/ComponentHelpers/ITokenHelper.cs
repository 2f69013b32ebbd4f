namespace ScriptRunner.OS.Win32.ComponentHelpers
{
    /// <summary>
    /// Helper for the access tokens of the processes a script starts; the sandbox registers it, no component asks for it yet.
    /// </summary>
    public interface ITokenHelper
    {
    }
}
