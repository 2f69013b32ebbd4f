/*
 * Contract for running a script with its settings and returning a boolean result.
 */
using SeldaFen.Engine.ScriptBase;
using ScriptRunner.Runner.Settings;

namespace ScriptRunner.Runner.ScriptRunning
{
    public interface IAppScriptExecutionService
    {
        bool RunScript(ScriptSettings scriptSettings, ScriptBase script);
    }
}
