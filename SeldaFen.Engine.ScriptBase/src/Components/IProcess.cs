/*
 * Exposes a started process's exit state, a timed stop and its main window.
 */
namespace SeldaFen.Engine.ScriptBase.Components
{
    public interface IProcess
    {
        bool ProcessHasExited { get; }

        int ProcessExitCode { get; }

        void Stop(int timeout=5);

        IWindow GetMainWindow();
    }
}
