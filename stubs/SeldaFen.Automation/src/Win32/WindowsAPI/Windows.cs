// Stand-in for the library's user32 window functions (GetWindowThreadProcessId). Under X the process
// that owns a window is asked of the X server's resource extension (Debian's libxres1), since many
// X programs (xmessage, all of x11-utils) never set _NET_WM_PID.
using System;
using System.Runtime.InteropServices;

namespace SeldaFen.Automation.Win32.WindowsAPI
{
    public static class Windows
    {
        private const uint LocalClientPidMask = 2;

        /// <summary>
        /// The id of the process that created the window, or 0 when the X server cannot tell.
        /// </summary>
        public static int GetWindowProcessId(IntPtr windowHandle)
        {
            var display = XOpenDisplay(null);
            if (display == IntPtr.Zero)
            {
                throw new InvalidOperationException("The X display could not be opened");
            }

            try
            {
                var spec = new[] { new ClientIdSpec { Client = new UIntPtr((ulong)windowHandle.ToInt64()), Mask = LocalClientPidMask } };
                if (XResQueryClientIds(display, 1, spec, out var count, out var ids) != 0)
                {
                    return 0;
                }

                try
                {
                    // The id of a window that no longer exists names whichever client now holds its slot, such as
                    // this very connection: such a window answers 0.
                    var processId = count > 0 ? Math.Max(0, XResGetClientPid(ids)) : 0;
                    return processId != 0 && XTools.TryRun("xwininfo", "-id", XTools.Id(windowHandle)) != null ? processId : 0;
                }
                finally
                {
                    XResClientIdsDestroy(count, ids);
                }
            }
            finally
            {
                XCloseDisplay(display);
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct ClientIdSpec
        {
            public UIntPtr Client;
            public uint Mask;
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(string displayName);

        [DllImport("libX11.so.6")]
        private static extern int XCloseDisplay(IntPtr display);

        [DllImport("libXRes.so.1")]
        private static extern int XResQueryClientIds(IntPtr display, long specCount, ClientIdSpec[] specs, out long idCount, out IntPtr ids);

        [DllImport("libXRes.so.1")]
        private static extern int XResGetClientPid(IntPtr value);

        [DllImport("libXRes.so.1")]
        private static extern void XResClientIdsDestroy(long idCount, IntPtr ids);
    }
}
