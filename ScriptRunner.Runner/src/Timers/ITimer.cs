/*
 * A timer that is also its own result, and can be stopped and queried.
 */
namespace ScriptRunner.Runner.Timers
{
    public interface ITimer : ITimerResult
    {
        ITimerResult AsTimerResult();

        bool IsTimerRunning();

        void Stop();
    }
}
