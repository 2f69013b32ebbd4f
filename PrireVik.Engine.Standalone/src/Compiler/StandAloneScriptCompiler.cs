/*
 * Compiles script source against every assembly currently loaded in the process, then loads the
 * resulting bytes straight into the current AppDomain, by overriding the two hooks of the generic
 * compiler base class.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SeldaFen.Engine.ScriptBase;
using SeldaFen.ScriptCompiler.Compiler;
using Microsoft.CodeAnalysis;

namespace PrireVik.Engine.Standalone.Compiler
{
    public class StandAloneScriptCompiler : ScriptCompilerBase<ScriptBase>
    {
        protected override Assembly LoadFromMemoryStream(MemoryStream memoryStream)
        {
            return Assembly.Load(memoryStream.ToArray());
        }

        protected override MetadataReference[] GetReferences()
        {
            var result = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => MetadataReference.CreateFromFile(a.Location))
                .ToArray();

            return result;
        }
    }
}
