using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using ScriptRunner.OS.Win32.Process;
using ScriptRunner.Runner.DI;
using ScriptRunner.Runner.Factories;
using ScriptRunner.Runner.ScriptComponents;
using ScriptRunner.Runner.Settings;
using ScriptRunner.Runner.Timers;
using SeldaFen.ScriptRunner.Configuration;
using Xunit;

namespace Tests.Scripts
{
    /// <summary>
    /// The rules the script runner (016 over 026) rests on: its arguments, the .app and .prm files, parameters and timers.
    /// </summary>
    public class ScriptRunnerRulesTests
    {
        private static ScriptSettings ReadSettings(params string[] arguments) =>
            new ConfigurationBuilder().AddCommandLine(arguments).Build().GetScriptSettings();

        [Fact]
        public void ReadsTheArguments_TheAppFile_AndTheParameters()
        {
            using (var temp = new TempFolder())
            {
                var app = temp.File("Notes.app", " xmessage -title Notes \n/tmp/notes\n");
                var prm = temp.File("Notes.prm", " Server Url =http://127.0.0.1/a=b\nCOUNT=3.5\n__user__=fromfile\n");

                var settings = ReadSettings("Script=" + app, "App=" + app, "Parameters=" + prm, "Results=out", "User=alice");
                var parameters = new ScriptParameters(settings.Parameters);

                Assert.Equal("xmessage -title Notes", settings.CommandLine);
                Assert.Equal("/tmp/notes", settings.WorkingFolder);
                Assert.Equal(Path.GetFullPath("out"), settings.ResultsFolder);
                Assert.Equal("http://127.0.0.1/a=b", parameters.GetValue("  server url"));
                Assert.Equal(3.5, parameters.GetNumericValue("count"));
                Assert.Equal(0, parameters.GetNumericValue("server url"));
                Assert.Equal("", parameters.GetValue("missing"));
                Assert.Equal("alice", parameters.GetValue("__user__"));
                Assert.Equal("", parameters.GetValue("__password__"));
            }
        }

        [Fact]
        public void RejectsAParameterLineWithoutValue()
        {
            using (var temp = new TempFolder())
            {
                var app = temp.File("Notes.app", "xmessage\n");
                var prm = temp.File("Notes.prm", "a=1\n\n");

                var error = Assert.Throws<Exception>(() => ReadSettings("Script=" + app, "App=" + app, "Parameters=" + prm));

                Assert.Contains("Script parameter input is invalid", error.Message);
            }
        }

        [Fact]
        public void Timers_AreNamedInLowerCase_StartOnce_AndMustBeStopped()
        {
            var services = Services("xmessage");
            var application = services.GetService<IComponentFactory>().CreateApplication("xmessage", "/tmp");
            var timers = services.GetService<ITimerRegistry>();

            application.StartTimer("Login");
            application.StopTimer("LOGIN");
            Assert.Equal("login", Assert.Single(timers.GetTimerResults()).Name);

            Assert.Contains("started twice", Assert.Throws<Exception>(() => application.StartTimer("login")).Message);
            Assert.Contains("was not started", Assert.Throws<Exception>(() => application.StopTimer("never")).Message);
            Assert.Throws<InvalidOperationException>(() => application.StartTimer("log-in"));

            application.StartTimer("first");
            application.StartTimer("second");
            var notStopped = Assert.Throws<InvalidOperationException>(() => timers.GetTimerResults());
            Assert.Equal("The following timer(s) were not stopped: first, second", notStopped.Message);
        }

        [Fact]
        public void RegImport_AddsAndRemovesKeysAndValues()
        {
            using (var temp = new TempFolder())
            {
                var key = @"Software\ScriptsTests-" + Guid.NewGuid().ToString("N");
                var reg = temp.File("Sample.reg", "Windows Registry Editor Version 5.00\n\n" +
                    $"[HKEY_CURRENT_USER\\{key}\\Old]\n\"Gone\"=\"soon\"\n\n[-HKEY_CURRENT_USER\\{key}\\Old]\n\n" +
                    $"[HKEY_CURRENT_USER\\{key}]\n@=\"default\"\n\"Path\"=\"C:\\\\Data \\\"x\\\"\"\n\"Count\"=dword:0000000a\n\"Bytes\"=hex:01,ff,\\\n  10\n\"Temp\"=\"x\"\n\"Temp\"=-\n");
                var operatingSystem = Services("true")
                    .GetService<IComponentFactory>()
                    .CreateOperatingSystem();

                operatingSystem.RegImport(reg);

                using (var imported = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key))
                {
                    Assert.Equal("default", imported.GetValue(""));
                    Assert.Equal("C:\\Data \"x\"", imported.GetValue("Path"));
                    Assert.Equal(10, imported.GetValue("Count"));
                    Assert.Equal(new byte[] { 1, 255, 16 }, imported.GetValue("Bytes"));
                    Assert.Null(imported.GetValue("Temp"));
                    Assert.Empty(imported.GetSubKeyNames());
                }

                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(key);
            }
        }

        [Fact]
        public void ProcessRegistries_ReportAProcessThatHasAlreadyEnded()
        {
            using (var temp = new TempFolder())
            {
                var ended = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("true") { UseShellExecute = false });
                ended.WaitForExit();
                var runnerRegistry = Services("true", temp.Path)
                    .GetService<IProcessRegistry>();
                var sandboxResults = new RecordedResults();
                var sandboxRegistry = new Engine.ScriptSandbox.Services.ProcessRegistry(sandboxResults, new Engine.ScriptSandbox.Logging.Logger(sandboxResults));

                runnerRegistry.ProcessStarted(ended.Id, "true", true);
                sandboxRegistry.ProcessStarted(ended.Id, "true", true);
                runnerRegistry.KillAllCreatedProcesses();
                sandboxRegistry.KillAllCreatedProcesses();

                Assert.Equal($"{ended.Id}\ttrue\tTrue", File.ReadAllText(Assert.Single(Directory.GetFiles(temp.Path, "*.process.apprun"))));
                Assert.Equal("true", Assert.Single(sandboxResults.Processes));
            }
        }

        /// <summary>
        /// The runner's classes as its start joins them, for a script of the application with the command line.
        /// </summary>
        private static ServiceProvider Services(string commandLine, string resultsFolder = "") =>
            new ServiceCollection()
                .AddDomainDependencies()
                .AddSingleton(new ScriptSettings(commandLine, "/tmp", "Script.cs", resultsFolder, new Dictionary<string, string>()))
                .BuildServiceProvider();
    }
}
