/*
 * Contract for running a script with its settings, with no return value.
 */
using SeldaFen.Engine.ScriptBase;
using ScriptRunner.Runner.Settings;

namespace ScriptRunner.Runner.ScriptRunning
{
    public interface IScriptRunner
    {
        void RunScript(ScriptSettings scriptSettings, ScriptBase script);
    }
}
