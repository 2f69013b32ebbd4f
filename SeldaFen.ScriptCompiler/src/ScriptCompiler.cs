/*
 * Compiles C# source text in memory with Roslyn into a library assembly, loads it, and creates an
 * instance of a type in it that derives from T. GenerateAssembly(string) first calls
 * GenerateAssemblyBytes, which parses, compiles and emits to a stream. It then passes the bytes to
 * the byte-array overload, which hands a stream to the subclass-defined LoadFromMemoryStream.
 * Compile failures come back as diagnostic strings with null bytes and a null assembly instead of
 * an exception. InstantiateScriptBase then takes a loaded assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;

namespace SeldaFen.ScriptCompiler.Compiler
{
    public interface IScriptCompiler<out T>
    {
        Tuple<ICollection<string>, Assembly> GenerateAssembly(string scriptPath);

        Assembly GenerateAssembly(byte[] assemblyBytes);

        Tuple<ICollection<string>, byte[]> GenerateAssemblyBytes(string scriptPath);

        T InstantiateScriptBase(Assembly scriptAssembly);
    }

    public class ScriptCompiler<T> : ScriptCompilerBase<T>
    {
        /// <summary>
        /// The default context is not collectible, so every assembly loaded through this class
        /// stays loaded for the life of the process.
        /// </summary>
        protected override Assembly LoadFromMemoryStream(MemoryStream memoryStream)
            => AssemblyLoadContext.Default.LoadFromStream(memoryStream);
    }

    /// <summary>
    /// The Script compiler base class.
    /// </summary>
    public abstract class ScriptCompilerBase<T> : IScriptCompiler<T>
    {
        protected abstract Assembly LoadFromMemoryStream(MemoryStream memoryStream);

        /// <summary>
        /// The string is parsed as C# source text, not read as a file path.
        /// </summary>
        public Tuple<ICollection<string>, Assembly> GenerateAssembly(string code)
        {
            var (result, bytes) = GenerateAssemblyBytes(code);
            // Bytes are null only when compilation failed, so loading is skipped and the caller
            // gets the errors with a null assembly.
            var assembly = bytes == null ? null : GenerateAssembly(bytes);
            return new Tuple<ICollection<string>, Assembly>(result, assembly);
        }

        public virtual Assembly GenerateAssembly(byte[] assemblyBytes)
        {
            using (var asm = new MemoryStream(assemblyBytes))
                return LoadFromMemoryStream(asm);
        }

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
            var syntaxTree = Microsoft.CodeAnalysis.CSharp.SyntaxFactory.ParseSyntaxTree(code);
            var compilationOptions = new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, optimizationLevel: OptimizationLevel.Release, assemblyIdentityComparer: DesktopAssemblyIdentityComparer.Default);
            // A fresh GUID name gives each compilation a distinct assembly identity, so compiling
            // and loading several scripts into the same context does not collide.
            return CSharpCompilation.Create(Guid.NewGuid().ToString())
                .WithOptions(compilationOptions)
                .AddReferences(GetReferences())
                .AddSyntaxTrees(syntaxTree);
        }

        private static Tuple<ICollection<string>, byte[]> EvaluateCompilationResult(MemoryStream memoryStream, EmitResult compilationResult)
        {
            byte[] assemblyBytes = null;
            var errorList = new List<string>();
            // On failure every diagnostic is reported, warnings included, not only errors.
            if (!compilationResult.Success)
            {
                foreach (var diagnostic in compilationResult.Diagnostics)
                {
                    var issue = $"ID: {diagnostic.Id}, Message: {diagnostic.GetMessage()}," +
                                $"Location: {diagnostic.Location.GetLineSpan()}, Severity: {diagnostic.Severity}";
                    errorList.Add(issue);
                }
            }
            else
            {
                memoryStream.Seek(0, SeekOrigin.Begin);
                assemblyBytes = memoryStream.ToArray();
            }

            // On success the list is empty and the bytes are set; on failure the bytes stay null.
            return new Tuple<ICollection<string>, byte[]>(errorList, assemblyBytes);
        }

        /// <summary>
        /// Takes the type declared in derived classes.
        /// </summary>
        public T InstantiateScriptBase(Assembly scriptAssembly)
        {
            // IsSubclassOf matches only types deriving from T, not T itself or an interface T, and
            // only the first match in GetTypes order is used.
            var scriptInstance = scriptAssembly.GetTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(T)))?.FullName;
            if (scriptInstance == null)
            {
                throw new Exception($"The script could not be found. Make sure the scripts is declared as 'class script: {typeof(T).Name}'.");
            }

            // CreateInstance by name needs a public parameterless constructor on the script class.
            return (T) scriptAssembly.CreateInstance(scriptInstance);
        }

        /// <summary>
        /// Gets trusted platform assemblies for code compilation.
        /// </summary>
        protected virtual MetadataReference[] GetReferences()
        {
            // T's own assembly is referenced so the script can derive from T.
            var assemblyPath = Assembly.GetAssembly(typeof(T)).Location;
            var references = new List<MetadataReference>
            {
                MetadataReference.CreateFromFile(assemblyPath) // put the assembly where the T is found as a reference
            };
            // Aquires trusted platform assemblies from the system.
            var trustedAssembliesPaths = ((string) AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")).Split(Path.PathSeparator);
            // Each path in the host's trusted-platform list becomes a reference, giving the script
            // the same runtime libraries as the host.
            foreach (var path in trustedAssembliesPaths)
            {
                references.Add(MetadataReference.CreateFromFile(path));
            }

            return references.ToArray();
        }
    }
}
