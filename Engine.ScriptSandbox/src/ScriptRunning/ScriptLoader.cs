/*
 * Loads a script assembly from raw bytes and returns an instance of the first type assignable to
 * ScriptBase, created through its parameterless constructor. Because the LINQ query is lazy, only
 * that first match is instantiated, and an assembly with no match throws.
 */
using System;
using System.Linq;
using System.Reflection;
using SeldaFen.Engine.ScriptBase;

namespace Engine.ScriptSandbox.ScriptRunning
{
    public class ScriptLoader : IScriptLoader
    {
        public ScriptBase LoadScript(byte[] assemblyBytes)
        {
            var assembly = Assembly.Load(assemblyBytes);
            var types = assembly.GetTypes();

            var @class = types
                .Where(type => typeof(ScriptBase).IsAssignableFrom(type))
                .Select(v => (ScriptBase)Activator.CreateInstance(v))
                .FirstOrDefault();

            if (@class == null)
            {
                throw new Exception("The script binary does not contain a ScriptBase class");
            }

            return @class;
        }
    }
}
