using System;
using System.Linq;
using System.Threading.Tasks;
using Engine.BusinessLogic.Licensing;
using Engine.BusinessLogic.Results;
using Engine.BusinessLogic.Time;
using Engine.ScriptRunner.Execution;
using Engine.ScriptSandbox.ScriptRunning;
using Engine.ScriptSandbox.Services;
using MideZa.Core.Time;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Tests.Foundation;
using Xunit;
using Program = PrireVik.Engine.Program;

namespace Tests.EngineRuns
{
    /// <summary>
    /// The rules the engine's jobs rest on: the licence gate, the account and session checks and how a script ends.
    /// </summary>
    [Collection(EngineCollection.Name)]
    public class EngineRuleTests
    {
        [Fact]
        public void TheProgramStopsAtTheRefusedLicenceBeforeAnySessionWork()
        {
            using (var host = new EngineHost())
            {
                var requestId = host.SeedLauncherSession(host.SeedAccount(), new Guid[0]);

                var exitCode = Program.Main(EngineHost.Arguments(host.Server.BaseAddress.ToString(), "").ToArray());

                Assert.Equal(1, exitCode);
                Assert.Empty(host.Items($"api/sessionRequests/{requestId}/engineSession"));
                Assert.Empty(host.Items($"api/sessionRequests/{requestId}/events"));
            }
        }

        [Fact]
        public async Task TheLicenceCheckRefusesWhenTheServerCannotBeReached()
        {
            var closedPort = LoopbackServer.FreePort();

            using (var host = new EngineHost(settings: $"--Services:SystemConfigurationUrl=http://127.0.0.1:{closedPort}/"))
            {
                Assert.False(await host.Get<ILicenseChecker>().HasValidLicenseAsync());
            }
        }

        [Fact]
        public async Task ADisabledAccountIsEnabledAgainAndTheSessionIsNotDiscovered()
        {
            using (var host = new EngineHost())
            {
                var accountId = host.SeedAccount(state: 3);
                var requestId = host.SeedLauncherSession(accountId, new Guid[0]);

                await Assert.ThrowsAnyAsync<Exception>(() => host.RunSession());

                Assert.Equal(new[] { 3 }, host.Items($"api/accounts/{accountId}/events").Select(e => (int)e["eventType"]));
                var discoveryError = host.Items("api/functionalEvents").Single();
                Assert.Equal(10, (int)discoveryError["eventType"]);
                Assert.Contains("was disabled", (string)discoveryError["properties"].Single(p => (int)p["propertyType"] == 9)["value"]);
                Assert.Empty(host.Items($"api/sessionRequests/{requestId}/engineSession"));
            }
        }

        [Fact]
        public async Task ASessionTheServerDoesNotSeeInTimeIsEnded()
        {
            using (var host = new EngineHost(replace: services => services.AddSingleton<ITimeService, HurriedClock>()))
            {
                var requestId = host.SeedLauncherSession(host.SeedAccount(), new[] { Guid.NewGuid() }, serverSeesSession: false);

                await host.RunSession();

                var timeout = host.Items("api/technicalEvents").Single();
                Assert.Equal(6, (int)timeout["eventType"]);
                Assert.Equal(requestId.ToString(), (string)timeout["properties"].Single(p => (int)p["propertyType"] == 12)["value"]);
                Assert.Equal(new[] { 5 }, host.Items($"api/sessionRequests/{requestId}/events").Select(e => (int)e["event"]));
                Assert.Empty(host.Items($"api/sessionRequests/{requestId}/keepalive"));
                Assert.Empty(host.Items($"api/sessionRequests/{requestId}/appExecutions"));
                Assert.Equal(new[] { "Logoff" }, host.Session.Ends);
            }
        }

        [Fact]
        public async Task DesktopModeExitsWithoutASessionWhileAnApplicationTestOfTheEnvironmentRuns()
        {
            var environmentId = Guid.NewGuid();
            using (var host = new EngineHost(replace: services => services.AddSingleton<ITimeService, HurriedClock>(), settings: $"--Engine:DesktopModeEnvironment={environmentId}"))
            {
                host.Post("api/environments", new { environmentId, name = "Desk", schedule = new { scheduleId = Guid.NewGuid(), environmentId, scheduleType = 5 } });
                host.Post("api/testRuns", new { testRunId = Guid.NewGuid(), environmentId, state = "Created" });

                await Assert.ThrowsAsync<InvalidOperationException>(() => host.RunSession());

                Assert.Empty(host.Items($"api/environments/{environmentId}/sessionRequests"));
                Assert.Equal(new[] { "Exit" }, host.Session.Ends);
            }
        }

        [Fact]
        public async Task AFailingScriptIsReportedWithItsLogAndScreenshot()
        {
            using (var host = new EngineHost())
            {
                var appId = host.SeedApplication("public class S : ScriptBase { void Execute() { Log(\"before the fault\"); throw new System.InvalidOperationException(\"broken step\"); } }");
                var requestId = host.SeedLauncherSession(host.SeedAccount(), new[] { appId });

                await host.RunSession();

                var appExecutionId = (string)host.Items($"api/sessionRequests/{requestId}/appExecutions").Single()["appExecutionId"];
                Assert.Equal(new[] { "2" }, host.Items($"api/appExecutions/{appExecutionId}/events").Select(e => (string)e["eventId"]));
                var failure = host.WaitForItems("api/failures/appExecution").Single();
                Assert.Contains("broken step", (string)failure["message"]);
                var contents = host.Items("api/contents").ToDictionary(c => (string)c["contentId"]);
                var attached = failure["functionalEventProperties"].Where(p => (int)p["propertyType"] >= 22).ToDictionary(p => (int)p["propertyType"], p => contents[(string)p["value"]]);
                Assert.Equal((4, 3, 2), ((int)attached[22]["contentType"], (int)attached[23]["contentType"], (int)attached[23]["purpose"]));
                Assert.Contains("before the fault", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)attached[22]["contentBytes"])));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task AScriptIsCancelledAtTheEndTimeOrWhenItStopsResponding(bool unresponsive)
        {
            var replace = unresponsive
                ? services => services.AddSingleton<IServerResultsReportingService>(provider => new SilentAfterStart(provider.GetRequiredService<ResultsReportingService>()))
                : (Action<IServiceCollection>)null;
            using (var host = new EngineHost(replace: replace))
            {
                var appId = host.SeedApplication(unresponsive
                    ? "public class S : ScriptBase { void Execute() { while (true) System.Threading.Thread.Sleep(100); } }"
                    : "public class S : ScriptBase { void Execute() { while (true) { System.Threading.Thread.Sleep(200); Log(\"working\"); } } }");
                var endTime = unresponsive ? (DateTime?)null : host.Get<IServerTimeService>().GetCurrentTime().AddSeconds(2);

                var run = host.Get<IScriptSandboxRunner>().RunScript(appId, Guid.NewGuid(), Guid.NewGuid(), endTime, null);

                Assert.Same(run, await Task.WhenAny(run, Task.Delay(TimeSpan.FromSeconds(40))));
                Assert.Equal(ScriptResult.Abandoned, await run);
            }
        }

        /// <summary>
        /// The engine's results service, reporting the script unresponsive two seconds after it started.
        /// </summary>
        private sealed class SilentAfterStart : MarshalByRefObject, IServerResultsReportingService
        {
            private readonly ResultsReportingService _results;
            private DateTime _started;

            public SilentAfterStart(ResultsReportingService results) => _results = results;

            public bool ScriptIsUnResponsive => DateTime.UtcNow - _started > TimeSpan.FromSeconds(2);
            public bool ScriptAbortRequested => _results.ScriptAbortRequested;
            public bool ScriptAbortInitiated { get => _results.ScriptAbortInitiated; set => _results.ScriptAbortInitiated = value; }

            public void BeforeScriptStart(DateTime? endTime)
            {
                _started = DateTime.UtcNow;
                _results.BeforeScriptStart(endTime);
            }

            public Task AfterScriptEnd() => _results.AfterScriptEnd();
            public void ReportScriptAbandoned(string error) => _results.ReportScriptAbandoned(error);
            public void ReportExecutionError(string error) => _results.ReportExecutionError(error);
            public void ReportNewEvent(string title, string description) => _results.ReportNewEvent(title, description);
            public void ReportNewMeasurement(string name, int value) => _results.ReportNewMeasurement(name, value);
            public void ReportNewProcess(int processId, string processName, bool forceKillOnExit) => _results.ReportNewProcess(processId, processName, forceKillOnExit);
            public void ReportWaitCall(double secondsToWait, string waitingText) => _results.ReportWaitCall(secondsToWait, waitingText);
            public void ReportLogMessage(string messageText, LogLevel level) => _results.ReportLogMessage(messageText, level);
            public void ReportScreenshotCall(string name) => _results.ReportScreenshotCall(name);
            public DownloadResult DownloadKnownFile(string relativeUrnPart, string destinationPath, bool overwrite) => _results.DownloadKnownFile(relativeUrnPart, destinationPath, overwrite);
            public void TakeAppFailureScreenshot() => _results.TakeAppFailureScreenshot();
        }
    }
}
