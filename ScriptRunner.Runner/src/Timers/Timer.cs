/*
 * Measures one named interval with a Stopwatch that starts when the timer is constructed and stops
 * on Stop; StartTime is the wall-clock time passed in by the caller. Names may hold only letters,
 * digits and underscores, so load_time2 passes and load-time throws. ElapsedMilliseconds keeps
 * growing while the timer runs and is fixed after Stop. AsTimerResult returns the same object.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace ScriptRunner.Runner.Timers
{
    public class Timer : ITimer, ITimerResult
    {
        private readonly Stopwatch _stopWatch = new Stopwatch();

        public Timer(string name, DateTime startTime)
        {
            ValidateTimerName(name);
            Name = name;
            StartTime = startTime;

            _stopWatch.Start();
        }

        public DateTime StartTime { get; }

        public string Name { get; }

        public long ElapsedMilliseconds => _stopWatch.ElapsedMilliseconds;

        public void Stop()
        {
            _stopWatch.Stop();
        }

        private void ValidateTimerName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Timer name cannot be empty or whitespace");
            }

            var validOtherChars = new[]
            {
                '_'
            };

            // char.IsLetterOrDigit also accepts non-ASCII letters and digits.
            if (name.Any(c => !char.IsLetterOrDigit(c) && !validOtherChars.Any(oc => oc == c)))
            {
                throw new ArgumentException("Invalid timer name $" + name + ". name can only be alphanumeric (underscore is also allowed).");
            }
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
