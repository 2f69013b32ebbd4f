/*
 * Compiles C# source text in memory into a release-mode class library and returns either its bytes
 * or formatted diagnostics. GenerateAssemblyBytes parses the code, builds the compilation and
 * emits it into a memory stream, then hands the emit outcome to EvaluateCompilationResult.
 * References come from every non-dynamic assembly loaded in the current domain, plus the script
 * base assembly.
 */
using Engine.Resources;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Engine.ScriptRunner.ScriptsProvider
{
    public class ScriptCompiler : IScriptCompiler
    {
        public virtual Tuple<ICollection<string>, byte[]> GenerateAssemblyBytes(string code)
        {
            var compilation = CompileCode(code);

            using (var memoryStream = new MemoryStream())
            {

                var compilationResult = compilation.Emit(memoryStream);

                return EvaluateCompilationResult(memoryStream, compilationResult);
            }
        }

        private CSharpCompilation CompileCode(string code)
        {
            var script = Microsoft.CodeAnalysis.CSharp.SyntaxFactory.ParseSyntaxTree(code);

            var options = new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary,
                optimizationLevel: OptimizationLevel.Release,
                assemblyIdentityComparer: DesktopAssemblyIdentityComparer.Default);

            // A fresh GUID name per compilation gives each emitted assembly its own identity.
            return CSharpCompilation
                .Create(Guid.NewGuid().ToString(), options: options)
                .AddReferences(GetReferences())
                .AddSyntaxTrees(script);
        }

        private static Tuple<ICollection<string>, byte[]> EvaluateCompilationResult(MemoryStream memoryStream, EmitResult compilationResult)
        {
            byte[] scriptAssemblyBytes = null;
            var errors = new List<string>();

            // On failure every diagnostic is formatted, whatever its severity, and the bytes stay
            // null.
            if (!compilationResult.Success)
            {
                foreach (var diagnostic in compilationResult.Diagnostics)
                {
                    var codeIssueDetails = TextResources.ScriptsProvider.CodeIssueDetails(diagnostic.Id,
                        diagnostic.GetMessage(),
                        diagnostic.Location.GetLineSpan(),
                        diagnostic.Severity);

                    errors.Add(codeIssueDetails);
                }
            }
            else
            {
                memoryStream.Seek(0, SeekOrigin.Begin);
                scriptAssemblyBytes = memoryStream.ToArray();
            }

            // On success the list is empty and the bytes are set; on failure the bytes are null,
            // so a non-empty list means emit failed.
            return new Tuple<ICollection<string>, byte[]>(errors, scriptAssemblyBytes);
        }

        protected MetadataReference[] GetReferences()
        {
            var scriptBaseAssemblyLocation = typeof(SeldaFen.Engine.ScriptBase.ScriptBase).Assembly.Location;

            // The script base assembly is added even when it is not among the loaded assemblies;
            // Union removes entries that compare equal.
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(p => !p.IsDynamic)
                .Select(a => MetadataReference.CreateFromFile(a.Location))
                .Union(new PortableExecutableReference[] { MetadataReference.CreateFromFile(scriptBaseAssemblyLocation) })
                .ToArray();
        }
    }
}
