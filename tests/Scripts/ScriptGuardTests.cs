using System;
using System.Diagnostics;
using Xunit;

namespace Tests.Scripts
{
    public class ScriptGuardTests
    {
        /// <summary>
        /// The guard warns after 30 silent seconds and ends the program with -10 after 45; its own
        /// warnings must not count as a sign of life.
        /// </summary>
        [Fact]
        public void EndsASilentScript()
        {
            using (var temp = new TempFolder())
            {
                var script = temp.File("Silent.cs", "public class Silent : SeldaFen.Engine.ScriptBase.ScriptBase { void Execute() { System.Threading.Thread.Sleep(120000); } }");
                var app = temp.File("Silent.app", "true");
                var stopwatch = Stopwatch.StartNew();

                var (exitCode, output) = ScriptPrograms.Run(ScriptPrograms.Exe("SeldaFen.ScriptRunner", "SeldaFen.ScriptRunner.exe"),
                    TimeSpan.FromSeconds(70), "Script=" + script, "App=" + app);

                Assert.Equal(-10 & 0xFF, exitCode);
                Assert.Contains("Script has been unresponsive for", output);
                Assert.InRange(stopwatch.Elapsed.TotalSeconds, 45, 70);
            }
        }
    }
}
