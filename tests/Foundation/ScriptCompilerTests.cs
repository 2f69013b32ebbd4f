using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SeldaFen.Engine.ScriptBase;
using SeldaFen.ScriptCompiler.Compiler;
using Microsoft.CodeAnalysis;
using Xunit;

namespace Tests.Foundation
{
    public class ScriptCompilerTests
    {
        /// <summary>
        /// The .NET Framework form of the compiler, as the script programs subclass the base.
        /// </summary>
        private class FrameworkScriptCompiler : ScriptCompilerBase<ScriptBase>
        {
            protected override Assembly LoadFromMemoryStream(MemoryStream memoryStream) => Assembly.Load(memoryStream.ToArray());

            protected override MetadataReference[] GetReferences() =>
                new[] { typeof(object), typeof(Enumerable), typeof(ScriptBase) }
                    .Select(t => (MetadataReference)MetadataReference.CreateFromFile(t.Assembly.Location))
                    .ToArray();
        }

        [Fact]
        public void CompilesAScriptAndInstantiatesItsScriptBase()
        {
            const string code = @"
using SeldaFen.Engine.ScriptBase;
public class Greeting : ScriptBase
{
    public string Hello() => ""hello"";
}";
            var compiler = new FrameworkScriptCompiler();

            var (errors, assembly) = compiler.GenerateAssembly(code);
            var script = compiler.InstantiateScriptBase(assembly);

            Assert.Empty(errors);
            Assert.Equal("Greeting", script.GetType().Name);
            Assert.Equal("hello", script.GetType().GetMethod("Hello").Invoke(script, null));
        }

        [Fact]
        public void ReportsTheErrorsOfABrokenScript_AndAnAssemblyWithoutAScript()
        {
            var compiler = new FrameworkScriptCompiler();

            var (errors, assembly) = compiler.GenerateAssembly("public class Broken : SeldaFen.Engine.ScriptBase.ScriptBase { void Run() { Wait(1) } }");
            var (_, noScript) = compiler.GenerateAssembly("public class Plain { }");

            Assert.Null(assembly);
            Assert.Contains(errors, e => e.Contains("CS1002") && e.Contains("Severity: Error"));
            var missing = Assert.Throws<Exception>(() => compiler.InstantiateScriptBase(noScript));
            Assert.Contains("ScriptBase", missing.Message);
        }
    }
}
