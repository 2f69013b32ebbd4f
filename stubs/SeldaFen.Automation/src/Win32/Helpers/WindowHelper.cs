// Stand-in for the library's window finder (user32 EnumWindows with title, class and process
// filters): reads the X display's top-level windows through xdotool and xwininfo.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using SeldaFen.Automation.Win32.Components;
using SeldaFen.Automation.Win32.WindowsAPI;
using SeldaFen.Engine.ScriptBase.Components;

namespace SeldaFen.Automation.Win32.Helpers
{
    public class WindowHelper : IWindowHelper
    {
        private readonly IMouse _mouse;
        private readonly IKeyboard _keyboard;

        public WindowHelper(IMouse mouse, IKeyboard keyboard)
        {
            _mouse = mouse ?? throw new ArgumentNullException(nameof(mouse));
            _keyboard = keyboard ?? throw new ArgumentNullException(nameof(keyboard));
        }

        public IntPtr[] FindWindows(string className, string title, string processName)
        {
            return WindowList.GetTopLevelWindows()
                .Where(w => Matches(w.ClassName, className) && Matches(w.Title, title))
                .Where(w => string.IsNullOrEmpty(processName) || Matches(GetProcessName(w.Handle), processName))
                .Select(w => w.Handle)
                .ToArray();
        }

        private static bool Matches(string value, string pattern)
        {
            return string.IsNullOrEmpty(pattern) || Regex.IsMatch(value ?? "", pattern, RegexOptions.IgnoreCase);
        }

        private static string GetProcessName(IntPtr window)
        {
            try
            {
                return System.Diagnostics.Process.GetProcessById(Windows.GetWindowProcessId(window)).ProcessName;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
