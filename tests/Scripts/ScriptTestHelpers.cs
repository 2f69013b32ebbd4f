using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Engine.ScriptSandbox.Services;
using Engine.ScriptSandbox.Settings;
using Microsoft.CodeAnalysis;
using Microsoft.Extensions.Logging;
using SeldaFen.Automation.Win32.Web;
using SeldaFen.Engine.ScriptBase;
using SeldaFen.Engine.ScriptBase.Components;
using Xunit;

namespace Tests.Scripts
{
    /// <summary>
    /// Tests that put windows on the X display run one at a time.
    /// </summary>
    [CollectionDefinition(Name)]
    public class DisplayCollection
    {
        public const string Name = "X display";
    }

    /// <summary>
    /// Runs the script programs as their users do: under Mono, from the repository root.
    /// </summary>
    internal static class ScriptPrograms
    {
        public static readonly string RepositoryRoot = FindRepositoryRoot();

        /// <summary>
        /// A program of the same build configuration as the tests (bin/Configuration/net48).
        /// </summary>
        public static string Exe(string part, string exe) =>
            Path.Combine(RepositoryRoot, part, "bin", new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, "net48", exe);

        public static (int ExitCode, string Output) Run(string exe, TimeSpan timeout, params string[] arguments)
        {
            var startInfo = new ProcessStartInfo("mono", string.Join(" ", new[] { exe }.Concat(arguments).Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = RepositoryRoot,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };

            var output = new StringBuilder();
            using (var process = new Process { StartInfo = startInfo })
            {
                DataReceivedEventHandler collect = (sender, e) => { lock (output) output.AppendLine(e.Data); };
                process.OutputDataReceived += collect;
                process.ErrorDataReceived += collect;
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();

                if (!process.WaitForExit((int)timeout.TotalMilliseconds))
                {
                    process.Kill();
                    throw new TimeoutException($"{Path.GetFileName(exe)} did not end within {timeout}: {output}");
                }

                process.WaitForExit();
                return (process.ExitCode, output.ToString());
            }
        }

        private static string FindRepositoryRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "LoadTesting.sln")))
            {
                folder = folder.Parent;
            }

            return folder.FullName;
        }
    }

    /// <summary>
    /// Scripts compiled by the runner's compiler, as the engine's scripts are.
    /// </summary>
    internal static class ScriptAssemblies
    {
        /// <summary>
        /// The runner's compiler, leaving out the test host's in-memory assemblies, which have no file to reference.
        /// </summary>
        private class TestHostScriptCompiler : SeldaFen.ScriptRunner.Compiler.ScriptCompiler
        {
            protected override MetadataReference[] GetReferences() =>
                AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.Location != "").Select(a => (MetadataReference)MetadataReference.CreateFromFile(a.Location)).ToArray();
        }

        public static byte[] Compile(string classDeclaration)
        {
            // The compiler references the assemblies loaded so far, the script base among them.
            _ = typeof(ScriptBase).Assembly;
            var (errors, bytes) = new TestHostScriptCompiler().GenerateAssemblyBytes("using SeldaFen.Engine.ScriptBase; " + classDeclaration);
            Assert.Empty(errors);
            return bytes;
        }
    }

    /// <summary>
    /// A temporary folder, removed with what it holds.
    /// </summary>
    internal sealed class TempFolder : IDisposable
    {
        public TempFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "scripts-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; }

        public string File(string name, string contents)
        {
            var path = System.IO.Path.Combine(Path, name);
            System.IO.File.WriteAllText(path, contents);
            return path;
        }

        public void Dispose() => Directory.Delete(Path, true);
    }

    /// <summary>
    /// The sandbox's settings as a host hands them in.
    /// </summary>
    internal class SandboxSettings : IScriptSettings
    {
        public ApplicationTypes ApplicationType { get; set; } = ApplicationTypes.Windows;

        public BrowserTypes? BrowserType { get; set; }

        public string CommandLine { get; set; } = "xmessage";

        public string WorkingFolder { get; set; } = "";

        public Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// The host's side of the sandbox: records what the script reports.
    /// </summary>
    internal class RecordedResults : IResultsReportingService
    {
        public List<string> Measurements { get; } = new List<string>();
        public List<string> Events { get; } = new List<string>();
        public List<string> Errors { get; } = new List<string>();
        public List<string> Processes { get; } = new List<string>();
        public List<string> Logs { get; } = new List<string>();

        public bool ScriptAbortRequested { get; set; }
        public bool ScriptAbortInitiated { get; set; }

        public void ReportScriptAbandoned(string error) => Errors.Add("abandoned: " + error);
        public void ReportExecutionError(string error) => Errors.Add(error);
        public void ReportNewEvent(string title, string description) => Events.Add(title);
        public void ReportNewMeasurement(string name, int value) => Measurements.Add(name);
        public void ReportNewProcess(int processId, string processName, bool forceKillOnExit) => Processes.Add(processName);
        public void ReportWaitCall(double secondsToWait, string waitingText) { }
        public void ReportLogMessage(string messageText, LogLevel level) { lock (Logs) Logs.Add(messageText); }
        public void ReportScreenshotCall(string name) { }
        public DownloadResult DownloadKnownFile(string relativeUrnPart, string destinationPath, bool overwrite) => DownloadResult.CreateError("none");
        public void TakeAppFailureScreenshot() { }
    }
}
