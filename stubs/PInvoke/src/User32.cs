// Stand-in for the PInvoke library's user32 functions that 001 calls: a window's process
// (GetWindowThreadProcessId) comes from the desktop stand-in, which asks the X server's resource
// extension; the state of the mouse buttons and keys (GetKeyboardState) is asked of the X server
// (libX11's XQueryPointer and XQueryKeymap).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SeldaFen.Automation.Win32.WindowsAPI;

namespace PInvoke
{
    public static class User32
    {
        private const uint Button1Mask = 1 << 8;
        private const uint Button2Mask = 1 << 9;
        private const uint Button3Mask = 1 << 10;

        private static readonly object DisplayLock = new object();
        private static IntPtr _display;
        private static KeyValuePair<int, byte>[] _keyCodes;

        /// <summary>
        /// The mouse buttons among the virtual keys, with the X pointer state that tells they are down.
        /// </summary>
        private static readonly Dictionary<int, uint> ButtonMasks = new Dictionary<int, uint>
        {
            { 0x01, Button1Mask }, { 0x02, Button3Mask }, { 0x04, Button2Mask }
        };

        /// <summary>
        /// Virtual keys with their X keysyms; letters, digits, function and numeric pad keys are added below.
        /// </summary>
        private static readonly Dictionary<int, int> KeySyms = CreateKeySyms();

        /// <summary>
        /// Gives the id of the process that created the window; the thread is not known under X, so 0 is
        /// answered for it, as for a window that no process owns.
        /// </summary>
        public static int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId)
        {
            lpdwProcessId = Windows.GetWindowProcessId(hWnd);
            return 0;
        }

        /// <summary>
        /// Fills the 256 bytes with the state of each virtual key, the mouse buttons among them: the highest bit is
        /// set for each one that is down now. A key that this X keyboard does not have is never down.
        /// </summary>
        public static bool GetKeyboardState(byte[] lpKeyState)
        {
            lock (DisplayLock)
            {
                if (_display == IntPtr.Zero)
                {
                    if ((_display = XOpenDisplay(null)) == IntPtr.Zero)
                    {
                        return false;
                    }

                    // Xlib keeps the keyboard mapping it read first, so each key's code is looked up once.
                    _keyCodes = KeySyms.Select(key => new KeyValuePair<int, byte>(key.Key, XKeysymToKeycode(_display, new IntPtr(key.Value))))
                        .Where(key => key.Value != 0).ToArray();
                }

                XQueryPointer(_display, XDefaultRootWindow(_display), out _, out _, out _, out _, out _, out _, out var mask);
                var keys = new byte[32];
                XQueryKeymap(_display, keys);

                Array.Clear(lpKeyState, 0, lpKeyState.Length);
                foreach (var button in ButtonMasks)
                {
                    lpKeyState[button.Key] = (mask & button.Value) != 0 ? (byte)0x80 : (byte)0;
                }

                foreach (var key in _keyCodes)
                {
                    if ((keys[key.Value / 8] & (1 << (key.Value % 8))) != 0)
                    {
                        lpKeyState[key.Key] = 0x80;
                    }
                }

                return true;
            }
        }

        private static Dictionary<int, int> CreateKeySyms()
        {
            var keySyms = new Dictionary<int, int>
            {
                { 0x08, 0xff08 }, { 0x09, 0xff09 }, { 0x0D, 0xff0d }, { 0x10, 0xffe1 }, { 0x11, 0xffe3 }, { 0x12, 0xffe9 },
                { 0x13, 0xff13 }, { 0x14, 0xffe5 }, { 0x1B, 0xff1b }, { 0x20, 0x0020 }, { 0x21, 0xff55 }, { 0x22, 0xff56 },
                { 0x23, 0xff57 }, { 0x24, 0xff50 }, { 0x25, 0xff51 }, { 0x26, 0xff52 }, { 0x27, 0xff53 }, { 0x28, 0xff54 },
                { 0x2C, 0xff61 }, { 0x2D, 0xff63 }, { 0x2E, 0xffff }, { 0x6A, 0xffaa }, { 0x6B, 0xffab }, { 0x6D, 0xffad },
                { 0x6E, 0xffae }, { 0x6F, 0xffaf }, { 0x90, 0xff7f }, { 0xA0, 0xffe1 }, { 0xA1, 0xffe2 }, { 0xA2, 0xffe3 },
                { 0xA3, 0xffe4 }, { 0xA4, 0xffe9 }, { 0xA5, 0xffea }, { 0xBA, 0x003b }, { 0xBB, 0x003d }, { 0xBC, 0x002c },
                { 0xBD, 0x002d }, { 0xBE, 0x002e }, { 0xBF, 0x002f }, { 0xC0, 0x0060 }, { 0xDB, 0x005b }, { 0xDC, 0x005c },
                { 0xDD, 0x005d }, { 0xDE, 0x0027 }
            };

            for (var i = 0; i < 26; i++)
            {
                keySyms[0x41 + i] = 'a' + i;
            }

            for (var i = 0; i < 10; i++)
            {
                keySyms[0x30 + i] = '0' + i;
                keySyms[0x60 + i] = 0xffb0 + i;
            }

            for (var i = 0; i < 12; i++)
            {
                keySyms[0x70 + i] = 0xffbe + i;
            }

            return keySyms;
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(string displayName);

        [DllImport("libX11.so.6")]
        private static extern IntPtr XDefaultRootWindow(IntPtr display);

        [DllImport("libX11.so.6")]
        private static extern bool XQueryPointer(IntPtr display, IntPtr window, out IntPtr rootReturn, out IntPtr childReturn,
            out int rootX, out int rootY, out int windowX, out int windowY, out uint mask);

        [DllImport("libX11.so.6")]
        private static extern int XQueryKeymap(IntPtr display, byte[] keys);

        [DllImport("libX11.so.6")]
        private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keySym);
    }
}
