using System;
using PrireVik.Engine.Standalone.ScriptSettings;
using SeldaFen.Automation.Win32.Web;
using SeldaFen.Engine.ScriptBase.Components;
using Xunit;

namespace Tests.Scripts
{
    /// <summary>
    /// 008, the standalone engine program, run as the README shows.
    /// </summary>
    [Collection(DisplayCollection.Name)]
    public class StandaloneProgramTests
    {
        private static readonly string Exe = ScriptPrograms.Exe("PrireVik.Engine.Standalone", "PrireVik.Engine.Standalone.exe");

        [Fact]
        public void RunsTheSampleScript_AndPrintsEachKindOfResult()
        {
            var (exitCode, output) = ScriptPrograms.Run(Exe, TimeSpan.FromSeconds(50),
                "Script=examples/Script/Sample.cs", "App=examples/Script/Sample.app", "Parameters=examples/Script/Sample.prm", "User=alice");

            Assert.True(exitCode == 0, output);
            Assert.Contains("The script reported a measurement: 'app_start_time' =", output);
            Assert.Contains("The script reported a measurement: 'files' =", output);
            Assert.Contains("The script reported an event: 'Dialog started' with description 'The sample dialog is on the screen'", output);
            Assert.Contains("The script reported a created process: 'xmessage'", output);
            Assert.Contains("The script reported a created process: 'ls'", output);
            Assert.Contains("The script is going to wait for: '1.5' with text 'Waiting before the clicks'", output);
            Assert.Contains("The script encountered an error: 'The script has been aborted with the message: 'The sample ends with an error on purpose", output);
            Assert.Contains("second dialog ended with exit code 3", output);
            Assert.Contains("sample dialog ended: True", output);
            Assert.EndsWith("The script ended", output.TrimEnd());
        }

        [Fact]
        public void PrintsCompileErrors_AndRunsNothing()
        {
            using (var temp = new TempFolder())
            {
                var script = temp.File("Broken.cs", "public class Broken : SeldaFen.Engine.ScriptBase.ScriptBase { void Execute() { Wait(1) } }");

                var (exitCode, output) = ScriptPrograms.Run(Exe, TimeSpan.FromSeconds(30), "Script=" + script, "App=examples/Script/Sample.app");

                Assert.Equal(0, exitCode);
                Assert.Contains("ID: CS1002", output);
                Assert.DoesNotContain("The script ended", output);
            }
        }

        [Fact]
        public void ReadsItsArguments_TheAppFile_AndTheParameters()
        {
            using (var temp = new TempFolder())
            {
                var app = temp.File("Notes.app", "  xmessage -title Notes  \n/tmp/notes\n");
                var prm = temp.File("Notes.prm", "Server Url=http://127.0.0.1/?a=b\n");

                var settings = new StandAloneScriptSettings(new[] { "SCRIPT=Notes.cs", "App=" + app, "parameters=" + prm, "User=bob", "ignored" });

                Assert.Equal("Notes.cs", settings.ScriptPath);
                Assert.Equal("xmessage -title Notes", settings.CommandLine);
                Assert.Equal("/tmp/notes", settings.WorkingFolder);
                Assert.Equal(ApplicationTypes.Windows, settings.ApplicationType);
                Assert.Null(settings.BrowserType);
                Assert.Equal("http://127.0.0.1/?a=b", settings.Parameters["server url"]);
                Assert.Equal("bob", settings.Parameters["__user__"]);
                Assert.Equal("", settings.Parameters["__password__"]);
            }
        }

        [Fact]
        public void FindsTheBrowserDriverInTheDriversFolderBesideTheProgram()
        {
            using (new XRay.XRayTests.ChromeDrivers(AppDomain.CurrentDomain.BaseDirectory))
            using (var temp = new TempFolder())
            {
                var app = temp.File("Web.app", "BROWSER:chrome\nhttp://127.0.0.1/\n");

                var settings = new StandAloneScriptSettings(new[] { "Script=Web.cs", "App=" + app, "Parameters=" + app + ".none" });

                Assert.Equal(BrowserTypes.Chrome, settings.BrowserType);
                Assert.True(System.IO.Directory.Exists(settings.CommandLine), settings.CommandLine);
            }
        }

        [Theory]
        [InlineData("BROWSER:opera", "Invalid browser type")]
        [InlineData("   ", "The application's command line is empty")]
        public void RejectsAnAppFileWithoutAValidApplication(string firstLine, string expectedError)
        {
            using (var temp = new TempFolder())
            {
                var app = temp.File("Broken.app", firstLine + "\n");

                var error = Assert.Throws<Exception>(() => new StandAloneScriptSettings(new[] { "Script=Notes.cs", "App=" + app, "Parameters=" + app + ".none" }));

                Assert.StartsWith(expectedError, error.Message);
            }
        }
    }
}
