/*
 * A named timing with its start time and elapsed milliseconds.
 */
using System;
namespace Engine.ScriptSandbox.Timers
{
    public interface ITimerResult
    {
        string    Name { get; }
        long      ElapsedMilliseconds { get; }
        DateTime  StartTime { get; }
    }
}
