// Stand-in for the library's DPI facts (user32 GetDpiForWindow): the display's scaling as the
// graphics library reads it from the X display, 1 where there is none.
using System;
using System.Drawing;

namespace SeldaFen.Automation.Win32.Web
{
    public static class DisplayInfo
    {
        private const float DefaultDpi = 96f;

        /// <summary>
        /// Screen pixels per layout pixel, e.g. 1.5 at 144 DPI.
        /// </summary>
        public static float DisplayScaling { get; } = ReadDisplayScaling();

        private static float ReadDisplayScaling()
        {
            try
            {
                using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return graphics.DpiX / DefaultDpi;
                }
            }
            catch (Exception)
            {
                return 1f;
            }
        }
    }
}
