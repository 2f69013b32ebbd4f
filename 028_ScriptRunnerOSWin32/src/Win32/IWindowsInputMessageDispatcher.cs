namespace ScriptRunner.OS.Win32.Win32
{
    /// <summary>
    /// Dispatcher of input messages to windows; the sandbox and the runner register it, no component asks for it yet.
    /// </summary>
    public interface IWindowsInputMessageDispatcher
    {
    }
}
