/*
 * Measures one named interval. The constructor checks the name, records the supplied wall-clock
 * start time and starts a stopwatch, which runs until Stop. The same object serves as its own
 * ITimerResult.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Engine.ScriptSandbox.Timers
{
    public class Timer : ITimer, ITimerResult
    {
        public DateTime StartTime { get; }
        public string Name { get; }

        private readonly Stopwatch _stopWatch = new Stopwatch();

        public long ElapsedMilliseconds => _stopWatch.ElapsedMilliseconds;

        public Timer(string name, DateTime startTime)
        {
            ValidateTimerName(name);
            Name = name;
            StartTime = startTime;
            _stopWatch.Start();
        }

        public void Stop()
        {
            _stopWatch.Stop();
        }

        private void ValidateTimerName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("Timer name cannot be empty or whitespace");

            var validOtherChars = new[] { '_' };
            // Collects every character that is not a letter, a digit or an underscore. For
            // example, "page_load2" passes, while "page-load" fails on '-'. char.IsLetterOrDigit
            // also accepts non-ASCII letters.
            var invalidChars = name.Where(c => !char.IsLetterOrDigit(c) && !validOtherChars.Any(oc => oc == c)).ToArray();

            if (invalidChars.Any())
                throw new ArgumentException($"Invalid timer name ${name}. name can only be alphanumeric (underscore is also allowed).");
        }

        public ITimerResult AsTimerResult()
        {
            return this;
        }

        public bool IsTimerRunning()
        {
            return _stopWatch.IsRunning;
        }
    }
}
