/*
 * Contract that applies an IScriptSettings object to a given ScriptBase script and returns
 * nothing.
 */
using Engine.ScriptSandbox.Settings;
using SeldaFen.Engine.ScriptBase;

namespace Engine.ScriptSandbox.ScriptRunning
{
    public interface IScriptSetupService
    {
        void SetupScript(IScriptSettings scriptSettings, SeldaFen.Engine.ScriptBase.ScriptBase script);
    }
}
