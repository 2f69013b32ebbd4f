using System;
using System.Threading;
using System.Windows.Forms;
using PInvoke;

namespace ApplicationXRay.UserInputHooks
{
    /// <summary>
    /// Watches the desktop's keys and mouse buttons, whatever window has the focus, by reading their state
    /// (user32 GetKeyboardState) every few milliseconds, and reports each virtual key that goes down or up on the
    /// thread that started it.
    /// </summary>
    internal class KeyStateWatcher
    {
        private const int PollIntervalMilliseconds = 10;

        private readonly Func<int, bool> _isWatched;
        private readonly Action<int, bool> _changed;
        private readonly object _sync = new object();
        private WatchRun _run;

        /// <param name="isWatched">Whether the virtual key is watched.</param>
        /// <param name="changed">Called with the virtual key and whether it went down.</param>
        public KeyStateWatcher(Func<int, bool> isWatched, Action<int, bool> changed)
        {
            _isWatched = isWatched;
            _changed = changed;
        }

        /// <summary>
        /// Starts watching; changes are reported on the calling thread, which runs a message loop (the UI thread of
        /// a form). Starting again while watching changes nothing.
        /// </summary>
        public void Start()
        {
            lock (_sync)
            {
                if (_run != null)
                {
                    return;
                }

                var marshal = new Control();
                marshal.CreateControl();
                _run = new WatchRun(marshal);
                var run = _run;
                new Thread(() => Watch(run)) { IsBackground = true, Name = "Input hook" }.Start();
            }
        }

        public void Stop()
        {
            lock (_sync)
            {
                if (_run != null)
                {
                    _run.Stopped = true;
                    Dispose(_run.Marshal);
                    _run = null;
                }
            }
        }

        private void Watch(WatchRun run)
        {
            var previous = ReadState();
            while (!run.Stopped)
            {
                Thread.Sleep(PollIntervalMilliseconds);
                var current = ReadState();
                for (var key = 1; key < current.Length; key++)
                {
                    var down = (current[key] & 0x80) != 0;
                    if (down != ((previous[key] & 0x80) != 0) && _isWatched(key))
                    {
                        Report(run, key, down);
                    }
                }

                previous = current;
            }
        }

        private void Report(WatchRun run, int key, bool down)
        {
            try
            {
                run.Marshal.BeginInvoke(new Action(() =>
                {
                    if (!run.Stopped)
                    {
                        _changed(key, down);
                    }
                }));
            }
            catch (Exception)
            {
                // The thread that started the watch has ended: nobody listens anymore.
                run.Stopped = true;
            }
        }

        /// <summary>
        /// Disposes the control on its own thread; one whose thread has ended is left to go with it.
        /// </summary>
        private static void Dispose(Control marshal)
        {
            try
            {
                marshal.BeginInvoke(new Action(marshal.Dispose));
            }
            catch (Exception)
            {
            }
        }

        private static byte[] ReadState()
        {
            var state = new byte[256];
            User32.GetKeyboardState(state);
            return state;
        }

        private class WatchRun
        {
            public WatchRun(Control marshal)
            {
                Marshal = marshal;
            }

            /// <summary>
            /// A control of the thread that started the watch, which hands the changes to that thread.
            /// </summary>
            public Control Marshal { get; }

            public volatile bool Stopped;
        }
    }
}
