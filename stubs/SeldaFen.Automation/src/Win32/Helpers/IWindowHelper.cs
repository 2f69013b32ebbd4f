// Stand-in for the library's window finder (user32 EnumWindows with title, class and process filters).
using System;

namespace SeldaFen.Automation.Win32.Helpers
{
    public interface IWindowHelper
    {
        /// <summary>
        /// The visible top-level windows whose class, title and process name match the regular
        /// expressions given; an empty or null expression matches any.
        /// </summary>
        IntPtr[] FindWindows(string className, string title, string processName);
    }
}
