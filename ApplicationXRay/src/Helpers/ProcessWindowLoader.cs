using System;
using System.Linq;
using SeldaFen.Automation.Win32;
using SeldaFen.Automation.Win32.Components;
using SeldaFen.Automation.Win32.WindowsAPI;
using SeldaFen.Engine.ScriptBase.Components;

namespace ApplicationXRay.Helpers
{
    /// <summary>
    /// Lists the top-level windows on the desktop, of every application or of one process.
    /// </summary>
    public static class ProcessWindowLoader
    {
        private static readonly int OwnProcessId = System.Diagnostics.Process.GetCurrentProcess().Id;
        private static IMouse _mouse;
        private static IKeyboard _keyboard;

        public static void InitializeProcessWindowLoader(IMouse mouse, IKeyboard keyboard)
        {
            _mouse = mouse ?? throw new ArgumentNullException(nameof(mouse));
            _keyboard = keyboard ?? throw new ArgumentNullException(nameof(keyboard));
        }

        /// <summary>
        /// The visible top-level windows, of the process when <paramref name="processId"/> is given, leaving out the
        /// windows in <paramref name="excludedWindowHandles"/> and every window of this tool's own process.
        /// </summary>
        public static ApplicationWindow[] GetOpenWindows(int? processId, IntPtr[] excludedWindowHandles)
        {
            if (_mouse == null)
            {
                throw new InvalidOperationException("The process window loader is not initialized");
            }

            return WindowList.GetTopLevelWindows()
                .Where(w => excludedWindowHandles == null || !excludedWindowHandles.Contains(w.Handle))
                .Select(w => new ApplicationWindow
                {
                    Component = new AutomatableComponent(_mouse, _keyboard, w.Handle, false),
                    ProcessId = Windows.GetWindowProcessId(w.Handle),
                    WindowHandle = w.Handle,
                    WindowTitle = w.Title
                })
                .Where(w => w.ProcessId != OwnProcessId && (processId == null || w.ProcessId == processId))
                .ToArray();
        }
    }
}
