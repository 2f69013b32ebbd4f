namespace ScriptRunner.OS.Win32.Win32
{
    /// <summary>
    /// Dispatcher of input messages to windows, registered by the sandbox and the runner; no component asks for it.
    /// </summary>
    public interface IWindowsInputMessageDispatcher
    {
    }
}
