/*
 * Contract that runs a ScriptBase and reports a ScriptResult outcome.
 */
using SeldaFen.Engine.ScriptBase;

namespace Engine.ScriptSandbox.ScriptRunning
{
    public interface IScriptRunner
    {
        ScriptResult RunScript(ScriptBase script);
    }
}
