using System;

namespace ScriptRunner.Runner.Timers
{
    /// <summary>
    /// Read-only view of a single timing.
    /// </summary>
    public interface ITimerResult
    {
        /// <summary>
        /// Gets the elapsed milliseconds.
        /// </summary>
        /// <value>
        /// The elapsed milliseconds.
        /// </value>
        long ElapsedMilliseconds { get; }

        /// <summary>
        /// Gets the name of the timer.
        /// </summary>
        /// <value>
        /// The name of the timer.
        /// </value>
        string Name { get; }

        /// <summary>
        /// Gets the start time of the timer.
        /// </summary>
        /// <value>
        /// The start time of the timer.
        /// </value>
        DateTime StartTime { get; }
    }
}
