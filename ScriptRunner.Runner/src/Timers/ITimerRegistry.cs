/*
 * Named timers that can be started, stopped (returning a long), cancelled, cleared and listed as
 * results.
 */
namespace ScriptRunner.Runner.Timers
{
    public interface ITimerRegistry
    {
        void CancelTimer(string timerName);
        void Clear();
        ITimerResult[] GetTimerResults();
        void StartTimer(string timerName);
        long StopTimer(string timerName);
    }
}
