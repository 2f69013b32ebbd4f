/*
 * Holds the script's timers keyed by name and turns stopped timers into reported measurements.
 * Each name can be started once. StopTimer stops, reports and keeps a timer, CancelTimer stops and
 * removes it without reporting, and Clear empties everything. GetTimerResults is the final check
 * and fails if any timer is still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Engine.ScriptSandbox.Services;

namespace Engine.ScriptSandbox.Timers
{
    public class TimerRegistry : ITimerRegistry
    {
        private readonly Dictionary<string, ITimer> _timers = new Dictionary<string, ITimer>();
        private readonly IResultsReportingService _resultsReportingService;

        public TimerRegistry(IResultsReportingService resultsReportingService)
        {
            if (resultsReportingService == null)
                throw new ArgumentNullException(nameof(resultsReportingService));

            _resultsReportingService = resultsReportingService;
        }

        public void StartTimer(string timerName)
        {
            if (_timers.ContainsKey(timerName))
                throw new Exception($"Timer {timerName} was started twice");

            var timer = new Timer(timerName, DateTime.UtcNow);
            // Stopped timers stay in the dictionary, so a name can only be started again after
            // CancelTimer or Clear.
            _timers.Add(timerName, timer);
        }

        public long StopTimer(string timerName)
        {
            if (!_timers.ContainsKey(timerName))
                throw new Exception($"Timer {timerName} was not started.");

            var timer = _timers[timerName];
            timer.Stop();

            // A second StopTimer on the same timer reports the same value again, because a stopped
            // stopwatch no longer advances. The report receives the value cast to int, while the
            // return keeps the long.
            _resultsReportingService.ReportNewMeasurement(timerName, (int)timer.ElapsedMilliseconds);
            return timer.ElapsedMilliseconds;
        }

        public void CancelTimer(string timerName)
        {
            if (!_timers.ContainsKey(timerName))
                throw new Exception($"Timer {timerName} was not started.");

            var timer = _timers[timerName];
            timer.Stop();
            _timers.Remove(timerName);
        }

        public void Clear()
        {
            foreach (var timer in _timers.Values)
                timer.Stop();

            _timers.Clear();
        }

        public ITimerResult[] GetTimerResults()
        {
            // Running timers are stopped before the throw. With timers A (stopped) and B
            // (running), this throws "Timer 'B' was not stopped", and a second call then returns
            // results for both.
            var timers = _timers.Values.Where(t => t.IsTimerRunning()).ToArray();
            foreach (var timer in timers)
            {
                timer.Stop();
            }
                
            if (timers.Length > 0)
            {
                var names = string.Join(", ", timers.Select(t => t.Name));
                throw new InvalidOperationException(timers.Length > 1 
                    ? $"The following timer(s) were not stopped: {names}" 
                    : $"Timer '{names}' was not stopped");
            }

            return _timers.Values.Select(t => t.AsTimerResult()).ToArray();
        }
    }
}
