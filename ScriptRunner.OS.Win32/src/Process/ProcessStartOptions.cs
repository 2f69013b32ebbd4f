namespace ScriptRunner.OS.Win32.Process
{
    /// <summary>
    /// How to recognise a started application's main window: regular expressions on its title, its class and its
    /// process name (empty matches any), and how many seconds to wait for it.
    /// </summary>
    public class ProcessStartOptions
    {
        public ProcessStartOptions(string mainWindowTitle, string mainWindowClass, string processName, int timeout)
        {
            MainWindowTitle = mainWindowTitle;
            MainWindowClass = mainWindowClass;
            ProcessName = processName;
            Timeout = timeout;
        }

        public string MainWindowTitle { get; }

        public string MainWindowClass { get; }

        public string ProcessName { get; }

        public int Timeout { get; }

        /// <summary>
        /// True when at least one of title, class and process name is given.
        /// </summary>
        public bool DescribesWindow =>
            !string.IsNullOrEmpty(MainWindowTitle) || !string.IsNullOrEmpty(MainWindowClass) || !string.IsNullOrEmpty(ProcessName);
    }
}
