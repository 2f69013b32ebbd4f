/*
 * Contract that turns raw assembly bytes into a ScriptBase instance.
 */
using SeldaFen.Engine.ScriptBase;

namespace Engine.ScriptSandbox.ScriptRunning
{
    public interface IScriptLoader
    {
        ScriptBase LoadScript(byte[] assemblyBytes);
    }
}
