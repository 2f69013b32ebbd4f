using System;
using SeldaFen.Automation.Win32;

namespace ApplicationXRay.Helpers
{
    /// <summary>
    /// A top-level window of an application, with its process.
    /// </summary>
    public class ApplicationWindow
    {
        public AutomatableComponent Component { get; set; }

        public int ProcessId { get; set; }

        public IntPtr WindowHandle { get; set; }

        public string WindowTitle { get; set; }

        public override string ToString()
        {
            return $"{WindowTitle} ({ProcessId})";
        }
    }
}
