using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using Engine.ScriptSandbox;
using Engine.ScriptSandbox.ScriptRunning;
using SeldaFen.Automation.Win32.Web;
using SeldaFen.Engine.ScriptBase.Components;
using Tests.Foundation;
using Xunit;

namespace Tests.Scripts
{
    /// <summary>
    /// The engine's sandbox (006) running compiled scripts, as a host calls it.
    /// </summary>
    [Collection(DisplayCollection.Name)]
    public class SandboxTests
    {
        [Theory]
        [InlineData("public class S : ScriptBase { void Execute() { StartTimer(\"Step\"); Wait(0.1); StopTimer(\"Step\"); CreateEvent(\"done\"); } }", false, ScriptResult.Ended, "")]
        [InlineData("public class S : ScriptBase { void Execute() { Log(\"go\"); throw new System.InvalidOperationException(\"broken step\"); } }", false, ScriptResult.EndedWithErrors,
            "An error occurred while running the script: 'broken step'")]
        [InlineData("public class S : ScriptBase { void Execute() { Log(\"go\"); } }", true, ScriptResult.Abandoned, "")]
        [InlineData("public class NotAScript { void Execute() { } }", false, ScriptResult.Abandoned,
            "abandoned: The Engine could not load the script: The script binary does not contain a ScriptBase class")]
        public void AnswersHowTheScriptEnded(string script, bool abortRequested, ScriptResult expected, string expectedErrors)
        {
            var results = new RecordedResults { ScriptAbortRequested = abortRequested };

            var answer = new Sandbox().RunScript(ScriptAssemblies.Compile(script), new SandboxSettings(), results);

            Assert.Equal(expected, answer);
            Assert.Equal(expectedErrors, string.Join("; ", results.Errors));
            Assert.Equal(expected == ScriptResult.Ended ? new[] { "step" } : new string[0], results.Measurements);
        }

        [Fact]
        public void ShellExecute_GivesTheProgramsWindow_SkipsAMissingProgramOnRequest_AndAClosedWindowNamesNoProcess()
        {
            var results = new RecordedResults();
            var script = ScriptAssemblies.Compile(@"public class S : ScriptBase { void Execute() {
                ShellExecute(""no-such-program"", """", false, 10, true);
                var dialog = ShellExecute(""xmessage -name shelled -buttons OK:3 -default OK hello"", """", false);
                Wait(2);
                var window = dialog.GetMainWindow();
                window.Type(""{ENTER}"");
                Wait(1);
                Log(""exit code "" + dialog.ProcessExitCode);
                try { Log(""owner "" + window.GetProcess()); } catch (System.Exception) { Log(""no owner""); } } }");

            var answer = new Sandbox().RunScript(script, new SandboxSettings(), results);

            Assert.True(answer == ScriptResult.Ended, string.Join("; ", results.Errors));
            Assert.Contains(results.Logs, l => l.Contains("exit code 3"));
            Assert.Contains(results.Logs, l => l.Contains("no owner"));
        }

        [Fact]
        public void UnzipFile_WithOverWrite_ReplacesTheFilesOfAnExistingFolder()
        {
            using (var temp = new TempFolder())
            {
                var folder = Directory.CreateDirectory(Path.Combine(temp.Path, "notes")).FullName;
                var zip = Path.Combine(temp.Path, "notes.zip");
                File.WriteAllText(Path.Combine(folder, "note.txt"), "new");
                ZipFile.CreateFromDirectory(folder, zip);
                File.WriteAllText(Path.Combine(folder, "note.txt"), "old");
                var results = new RecordedResults();

                var answer = new Sandbox().RunScript(ScriptAssemblies.Compile($"public class S : ScriptBase {{ void Execute() {{ UnzipFile(@\"{zip}\", @\"{folder}\", false, true); }} }}"), new SandboxSettings(), results);

                Assert.True(answer == ScriptResult.Ended, string.Join("; ", results.Errors));
                Assert.Equal("new", File.ReadAllText(Path.Combine(folder, "note.txt")));
            }
        }

        [Fact]
        public void DrivesABrowserThroughALocalPage()
        {
            var submitted = "";
            using (var server = new LoopbackServer((request, body) =>
            {
                var isDone = request.Url.AbsolutePath == "/done";
                if (isDone) submitted = request.QueryString["name"];
                return LoopbackServer.Reply.Html(isDone
                    ? $"<html><head><title>Done</title></head><body><h1>Thanks {WebUtility.HtmlEncode(submitted)}</h1></body></html>"
                    : "<html><head><title>Form</title></head><body><form action='/done'><input id='name' name='name'><button id='go'>Go</button></form></body></html>");
            }))
            {
                var settings = new SandboxSettings { ApplicationType = ApplicationTypes.Web, BrowserType = BrowserTypes.Chrome, CommandLine = "/usr/bin", WorkingFolder = server.BaseUrl + "/form" };
                var results = new RecordedResults();
                var script = ScriptAssemblies.Compile(@"public class S : ScriptBase { void Execute() {
                    StartBrowser(false, ""*/form"", 30);
                    FindWebComponentBySelector(""#name"").Type(""Bob"", 6000);
                    FindWebComponentBySelector(""#go"").Click();
                    WaitForUrl(""*/done*"", ""submit"", 30);
                    Log(""heading: "" + FindWebComponentBySelector(""h1"").Text);
                    StopBrowser(); } }");

                var answer = new Sandbox().RunScript(script, settings, results);

                Assert.True(answer == ScriptResult.Ended, string.Join("; ", results.Errors));
                Assert.Equal("Bob", submitted);
                Assert.Equal(new[] { "page_load", "submit" }, results.Measurements);
                Assert.Contains("chromedriver", results.Processes);
                Assert.Contains(results.Logs, l => l.Contains("heading: Thanks Bob"));
            }
        }
    }
}
