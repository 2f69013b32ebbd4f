using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests.Scripts
{
    /// <summary>
    /// 016, the script runner program, run as the README shows.
    /// </summary>
    [Collection(DisplayCollection.Name)]
    public class ScriptRunnerProgramTests
    {
        private static readonly string Exe = ScriptPrograms.Exe("SeldaFen.ScriptRunner", "SeldaFen.ScriptRunner.exe");

        [Fact]
        public void RunsTheSampleScript_AndWritesEachKindOfResultFile()
        {
            using (var temp = new TempFolder())
            {
                var results = Directory.CreateDirectory(Path.Combine(temp.Path, "results")).FullName;

                var (exitCode, output) = ScriptPrograms.Run(Exe, TimeSpan.FromSeconds(50),
                    "Script=examples/Script/Sample.cs", "App=examples/Script/Sample.app", "Parameters=examples/Script/Sample.prm",
                    "Results=" + results, "User=alice");

                Assert.True(exitCode == 0, output);
                var files = Directory.GetFiles(results, "*.apprun").ToDictionary(Path.GetFileName, File.ReadAllText);
                string[] Of(string kind) => files.Where(f => f.Key.EndsWith("." + kind + ".apprun")).Select(f => f.Value).ToArray();

                Assert.Equal(new[] { "app_start_time", "files", "shell" }, Of("measurement").Select(m => m.Split('\t')[1]).OrderBy(n => n));
                Assert.Equal(new[] { "ls", "xmessage", "xmessage" }, Of("process").Select(p => p.Split('\t')[1]).OrderBy(n => n));
                Assert.Contains(Of("event"), e => e.StartsWith("Dialog started") && e.EndsWith("The sample dialog is on the screen"));
                Assert.Contains(Of("event"), e => e.StartsWith("Sample done"));
                Assert.All(Of("event").Concat(Of("error")), r => Assert.Contains(r.Split('\n'), line => line.EndsWith(".jpg") && File.Exists(line.Trim())));
                Assert.Contains("aborted with the message", Assert.Single(Of("error")));
                Assert.Equal("1.5\tWaiting before the clicks", Assert.Single(Of("waitcommand")));
                Assert.Contains("for user 'alice'", output);
                Assert.Contains("second dialog ended with exit code 3", output);
                Assert.Contains("sample dialog ended: True", output);
            }
        }

        [Fact]
        public void ReportsCompileErrors_AsAnErrorResult()
        {
            using (var temp = new TempFolder())
            {
                var script = temp.File("Broken.cs", "public class Broken : SeldaFen.Engine.ScriptBase.ScriptBase { void Execute() { Wait(1) } }");
                var results = Directory.CreateDirectory(Path.Combine(temp.Path, "results")).FullName;

                var (exitCode, output) = ScriptPrograms.Run(Exe, TimeSpan.FromSeconds(30),
                    "Script=" + script, "App=examples/Script/Sample.app", "Parameters=examples/Script/Sample.prm", "Results=" + results);

                Assert.Equal(0, exitCode);
                Assert.Contains("ID: CS1002", File.ReadAllText(Assert.Single(Directory.GetFiles(results, "*.error.apprun"))));
                Assert.Contains("CS1002", output);
            }
        }

        /// <summary>
        /// The timer check comes after the script guard has started, and its error path does not exit: the guard, a
        /// foreground thread, ends the program after 45 silent seconds.
        /// </summary>
        [Fact]
        public void ReportsATimerThatWasNotStopped_AndTheGuardEndsTheProgram()
        {
            using (var temp = new TempFolder())
            {
                var script = temp.File("Open.cs", "public class Open : SeldaFen.Engine.ScriptBase.ScriptBase { void Execute() { StartTimer(\"Open\"); } }");
                var results = Directory.CreateDirectory(Path.Combine(temp.Path, "results")).FullName;

                var (exitCode, output) = ScriptPrograms.Run(Exe, TimeSpan.FromSeconds(70),
                    "Script=" + script, "App=examples/Script/Sample.app", "Parameters=examples/Script/Sample.prm", "Results=" + results);

                Assert.Equal(-10 & 0xFF, exitCode);
                Assert.Equal("Timer 'open' was not stopped", File.ReadAllText(Assert.Single(Directory.GetFiles(results, "*.error.apprun"))).Split('\n')[0].Trim());
            }
        }

        [Fact]
        public void EndsWithMinusOne_WhenTheApplicationFileIsMissing()
        {
            var (exitCode, output) = ScriptPrograms.Run(Exe, TimeSpan.FromSeconds(30), "Script=examples/Script/Sample.cs", "App=examples/Script/Missing.app");

            Assert.Equal(255, exitCode);
            Assert.Contains("Missing.app", output);
        }
    }
}
