/*
 * Gives the Roslyn compiler base a reference to every assembly loaded in the current domain, and
 * loads the compiled bytes with Assembly.Load.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SeldaFen.Engine.ScriptBase;
using SeldaFen.ScriptCompiler.Compiler;
using Microsoft.CodeAnalysis;

namespace SeldaFen.ScriptRunner.Compiler
{
    public class ScriptCompiler : ScriptCompilerBase<ScriptBase>
    {
		protected override Assembly LoadFromMemoryStream(MemoryStream memoryStream)
        {
            return Assembly.Load(memoryStream.ToArray());
        }

        protected override MetadataReference[] GetReferences()
        {
        	// Each referenced location is written to the console before the references are built.
        	foreach (var location in AppDomain.CurrentDomain.GetAssemblies().Select(a => a.Location).ToArray())
        		Console.WriteLine(location);
            return AppDomain.CurrentDomain.GetAssemblies()
                            .Select(a => MetadataReference.CreateFromFile(a.Location))
                            .ToArray();
        }
    }
}
