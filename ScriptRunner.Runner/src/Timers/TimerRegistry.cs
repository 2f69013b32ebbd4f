/*
 * Keeps the named timers of one script run in a dictionary and reports each stop as a measurement.
 * A name can be started only once until CancelTimer or Clear removes it, because stopped timers
 * stay in the dictionary. GetTimerResults stops any timer still running and then throws, naming
 * those timers; otherwise it returns every timer as a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ScriptRunner.Runner.Services;

namespace ScriptRunner.Runner.Timers
{
    public class TimerRegistry : ITimerRegistry
    {
        private readonly ITimeService _timeService;
        private readonly IResultsReportingService _resultsReportingService;

        private readonly Dictionary<string, ITimer> _timers = new Dictionary<string, ITimer>();

        public TimerRegistry(ITimeService timeService, IResultsReportingService resultsReportingService)
        {
            if (timeService == null) throw new ArgumentNullException("timeService");
            if (resultsReportingService == null) throw new ArgumentNullException("resultsReportingService");
            
            _timeService = timeService;
            _resultsReportingService = resultsReportingService;
        }

        public void StartTimer(string timerName)
        {
            // Also rejects restarting a name whose timer has already been stopped.
            if (_timers.ContainsKey(timerName))
            {
                throw new Exception("Timer " + timerName + " was started twice");
            }

            var timer = new Timer(timerName, _timeService.GetCurrentTime());
            _timers.Add(timerName, timer);
        }

        public long StopTimer(string timerName)
        {
            if (!_timers.ContainsKey(timerName))
            {
                throw new Exception("Timer " + timerName + " was not started.");
            }

            var timer = _timers[timerName];
            timer.Stop();
            // Each call reports, so stopping the same timer twice reports the same elapsed value
            // twice.
            _resultsReportingService.ReportNewMeasurement(timerName, timer.ElapsedMilliseconds);

            return timer.ElapsedMilliseconds;
        }

        public void CancelTimer(string timerName)
        {
            if (!_timers.ContainsKey(timerName))
            {
                throw new Exception("Timer " + timerName + " was not started.");
            }

            _timers[timerName].Stop();
            // Removed without any measurement being reported.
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
            var runningTimers = _timers.Values.Where(t => t.IsTimerRunning()).ToArray();

            foreach (var timer in runningTimers)
                timer.Stop();

            if (runningTimers.Length > 0)
            {
                var timersString = string.Join(", ", runningTimers.Select(t => t.Name));
                // One leftover timer gives a message naming it alone; several give a
                // comma-separated list in dictionary enumeration order.
                throw new InvalidOperationException(runningTimers.Length > 1 ? "The following timer(s) were not stopped: " + timersString : "Timer '" + timersString + "' was not stopped");
            }

            return _timers.Values.Select(t => t.AsTimerResult()).ToArray();
        }
    }
}
