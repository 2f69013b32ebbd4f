namespace ScriptRunner.OS.Win32.Win32
{
    public class WindowsInputMessageDispatcher : IWindowsInputMessageDispatcher
    {
    }
}
