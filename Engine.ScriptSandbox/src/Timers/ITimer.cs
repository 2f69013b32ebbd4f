/*
 * Timer that can be stopped, queried, and read as a result.
 */
namespace Engine.ScriptSandbox.Timers
{
    public interface ITimer : ITimerResult
    {
        void           Stop();
        bool           IsTimerRunning();
        ITimerResult   AsTimerResult();
    };
}
