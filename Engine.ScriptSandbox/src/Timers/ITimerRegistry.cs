/*
 * Timers addressed by name: start, stop (returning a long), or cancel them. Clear them, and read
 * all results back as an array.
 */
namespace Engine.ScriptSandbox.Timers
{
    public interface ITimerRegistry
    {
        void          Clear                ();
        ITimerResult[] GetTimerResults      ();
        void          StartTimer           (string timerName );
        long          StopTimer            (string timerName);
        void          CancelTimer          (string timerName);    
    }
}
