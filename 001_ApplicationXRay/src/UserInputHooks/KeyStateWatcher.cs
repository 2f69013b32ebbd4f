using System;
using System.Threading;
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
        /// Starts watching; changes are reported through the calling thread's synchronization context (the UI
        /// thread of a form). Starting again while watching changes nothing.
        /// </summary>
        public void Start()
        {
            lock (_sync)
            {
                if (_run != null)
                {
                    return;
                }

                _run = new WatchRun(SynchronizationContext.Current);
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
            if (run.Context == null)
            {
                _changed(key, down);
                return;
            }

            try
            {
                run.Context.Post(_ =>
                {
                    if (!run.Stopped)
                    {
                        _changed(key, down);
                    }
                }, null);
            }
            catch (Exception)
            {
                // The thread that started the watch has ended: nobody listens anymore.
                run.Stopped = true;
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
            public WatchRun(SynchronizationContext context)
            {
                Context = context;
            }

            public SynchronizationContext Context { get; }

            public volatile bool Stopped;
        }
    }
}
