using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Engine.BusinessLogic.LoginTimes;
using Engine.BusinessLogic.Results;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using SeldaFen.ContentDelivery.Clients.ContentFiles;
using Tests.OS;
using Xunit;

namespace Tests.EngineRuns
{
    /// <summary>
    /// The engine's jobs from its start, behind the licence check, against the stand-in server and the Windows host stand-in.
    /// </summary>
    [Collection(EngineCollection.Name)]
    public class EngineJobTests
    {
        [Fact]
        public async Task LauncherModeRunsTheScheduleAndReportsTheScriptsResults()
        {
            using (var host = new EngineHost())
            {
                var accountId = host.SeedAccount();
                var known = Path.Combine(Path.GetTempPath(), "known-" + Guid.NewGuid().ToString("N") + ".txt");
                var folder = Guid.NewGuid();
                var appId = host.SeedApplication($@"public class S : ScriptBase {{ void Execute() {{
                    START(""Engine dialog"", ""Xmessage"", null, 30);
                    StartTimer(""copy"");
                    CopyFile(""urn:mideza:static_content:scriptcontent:{folder}:data.txt"", @""{known}"");
                    StopTimer(""copy"");
                    CreateEvent(Parameters.GetValue(""LedgerNote""), ""the dialog is on the screen""); }} }}", "xmessage -title \"Engine dialog\" \"Engine test\"");
                host.Put($"api/scripts/{appId}/parameterValues/runTime", new[] { new { scriptParameterId = "LedgerNote", value = "Dialog started" } });
                await host.Get<IContentFilesClient>().ReplaceContentFile($"scriptcontent/{folder}/data.txt", Encoding.UTF8.GetBytes("known content"));

                // An application test's session request: the test run holds the environment with its screenshots setting.
                var requestId = host.SeedLauncherSession(accountId, new Guid[0]);
                var request = host.Items($"api/sessionRequests/{requestId}")[0];
                var testRunId = Guid.NewGuid();
                host.Post("api/testRuns", new
                {
                    testRunId, state = 1,
                    environment = new { environmentId = request["environmentId"], connector = new { connectorId = "rdp" }, schedule = new { scheduleId = request["scheduleId"], includeSuccessfulApplications = true }, scriptConfigurations = new[] { new { appId, isEnabled = true } } }
                });
                request["testType"] = 3;
                request["testRunId"] = testRunId;
                host.Put($"api/sessionRequests/{requestId}", request);
                host.Put($"api/accounts/{accountId}/expectedSessionRequest", request);

                try
                {
                    await host.RunSession();

                    Assert.NotEmpty(host.Items($"api/sessionRequests/{requestId}/engineSession")[0]["sessionProperties"]);
                    Assert.Single(host.Items($"api/sessionRequests/{requestId}/keepalive"));
                    var appExecutionId = (string)host.Items($"api/sessionRequests/{requestId}/appExecutions").Single()["appExecutionId"];
                    Assert.Equal(new[] { "1" }, host.Items($"api/appExecutions/{appExecutionId}/events").Select(e => (string)e["eventId"]));
                    Assert.Equal(new[] { "app_start_time", "copy" }, host.Items($"api/appExecutions/{appExecutionId}/measurements").Select(m => (string)m["measurementId"]).OrderBy(m => m));
                    Assert.Equal("known content", File.ReadAllText(known));
                    var scriptEvent = host.Items("api/functionalEvents").Single(e => (int)e["eventType"] == 11);
                    Assert.Equal("Dialog started", (string)scriptEvent["title"]);
                    var screenshot = host.Items($"api/contents/appexecutions/{appExecutionId}/screenshots").Single();
                    Assert.Equal(("app_start", (byte)0xFF), ((string)screenshot["name"], Convert.FromBase64String((string)screenshot["contentBytes"])[0]));
                    Assert.Equal(new[] { 5 }, host.Items($"api/sessionRequests/{requestId}/events").Select(e => (int)e["event"]));
                    Assert.Equal(new[] { "Logoff" }, host.Session.Ends);
                }
                finally
                {
                    File.Delete(known);
                    var cache = Path.Combine(Path.GetDirectoryName(typeof(ContentDelivery).Assembly.Location), "content_cache", folder.ToString());
                    if (Directory.Exists(cache))
                        Directory.Delete(cache, true);
                }
            }
        }

        [Theory]
        [InlineData(true, new[] { 5, 6 })]
        [InlineData(false, new int[0])]
        public async Task DesktopModeCreatesItsTestRunAndSessionRequest(bool testRunHasItsEnvironment, int[] expectedEvents)
        {
            var environmentId = Guid.NewGuid();
            var log = new LogSink();
            using (var host = new EngineHost(replace: services => services.AddSingleton<ILogger<LoginTimesReporter>>(new SinkLogger<LoginTimesReporter>(log)), settings: $"--Engine:DesktopModeEnvironment=Desk {environmentId}"))
            {
                host.Post("api/environments", new { environmentId, name = $"Desk {environmentId}", schedule = new { scheduleId = Guid.NewGuid(), environmentId, scheduleType = 5 } });

                var run = host.RunSession();

                // The server's part: it sees the new session and gives the test run its environment (with no
                // applications); without it the schedule cannot be loaded and the session ends all the same.
                var request = host.WaitForItems($"api/environments/{environmentId}/sessionRequests").Single();
                var testRunId = (string)request["testRunId"];
                if (testRunHasItsEnvironment)
                    host.Put($"api/testRuns/{testRunId}", new { state = 1, environment = new { environmentId, connector = new { connectorId = "desktop" }, schedule = new { scheduleId = Guid.NewGuid() }, scriptConfigurations = new object[0] } });
                host.Post($"api/environments/{environmentId}/sessions", new { sessionId = request["requestId"], environmentId });
                var failure = await Record.ExceptionAsync(() => run);

                Assert.Equal(testRunHasItsEnvironment, failure == null);
                Assert.Equal(environmentId.ToString(), (string)host.Items($"api/testRuns/{testRunId}")[0]["environmentId"]);
                Assert.Equal((3, false), ((int)request["testType"], (bool)request["useLauncher"]));
                Assert.Contains(request["sessionProperties"], p => (string)p["sessionPropertyId"] == "TargetHost");
                Assert.Equal(expectedEvents, host.Items($"api/sessionRequests/{request["requestId"]}/events").Select(e => (int)e["event"]));
                Assert.Equal(1, log.Count(Engine.Resources.TextResources.LoginTimesReporter.NoConnectonStartTimeSet()));
                Assert.Equal(new[] { "Exit" }, host.Session.Ends);
            }
        }

        [Fact]
        public async Task AttachesToARunningSessionById()
        {
            var requestId = Guid.NewGuid();
            using (var host = new EngineHost(settings: $"--Engine:SessionId={requestId}"))
            {
                // The account is unknown here: only the session id leads to the session.
                host.SeedLauncherSession(Guid.NewGuid(), new Guid[0], requestId: requestId);

                await host.RunSession();

                Assert.Single(host.Items($"api/sessionRequests/{requestId}/engineSession"));
                Assert.Single(host.Items($"api/sessionRequests/{requestId}/keepalive"));
                Assert.Equal(new[] { 5 }, host.Items($"api/sessionRequests/{requestId}/events").Select(e => (int)e["event"]));
                Assert.Equal(new[] { "Logoff" }, host.Session.Ends);
            }
        }

        [Fact]
        public async Task ReportsLoginTimesAndLatencyFromTheHost()
        {
            var connection = DateTime.UtcNow.AddMinutes(-1);
            var session = Process.GetCurrentProcess().SessionId;
            var hostData = $@"{{ 'remotingProtocol': 'Pcoip',
                'wmi': {{ 'Win32_PerfFormattedData_TeradiciPerf_PCoIPSessionNetworkStatistics': [ {{ 'Name': 'PCoIP Session {session} {Environment.UserName}', 'RoundTripLatencyms': 23 }} ] }},
                'events': [ {{ 'eventId': 1, 'sessionId': {session}, 'timeUtc': '{connection.AddSeconds(3):o}' }}, {{ 'eventId': 2, 'sessionId': {session}, 'timeUtc': '{connection.AddSeconds(7.5):o}' }} ] }}";
            var shellPath = OsHost.NamedCopyOfSleep("shell_");
            using (var shell = Process.Start(shellPath, "60"))
            using (var host = new EngineHost(hostData))
            {
                try
                {
                    OsHost.WriteGroupPolicyTimes(connection, 8, 10.25);

                    var properties = new[] { new { environmentPropertyId = "shell-executable", value = Path.GetFileName(shellPath) } };
                    var requestId = host.SeedLauncherSession(host.SeedAccount(), new Guid[0], environmentProperties: properties, connectionStartTime: connection);

                    await host.RunSession();

                    var loginTimes = host.WaitForItems($"api/sessionMetrics/sessions/{requestId}/loginTimes", 4).ToDictionary(t => (string)t["loginStepId"], t => (int)t["duration"]);
                    Assert.Equal(new[] { "connection", "group_policies", "total_login_time", "user_profile" }, loginTimes.Keys.OrderBy(k => k));
                    // The engine moves the connection time by its measured difference from the server's clock, a few ms either way.
                    Assert.All(new[] { ("connection", 3000), ("user_profile", 4500), ("group_policies", 2250) }, step => Assert.InRange(loginTimes[step.Item1], step.Item2 - 50, step.Item2 + 50));
                    Assert.InRange(loginTimes["total_login_time"] - (shell.StartTime.ToUniversalTime() - connection).TotalMilliseconds, -50, 1050);
                    var latency = host.WaitForItems($"api/sessionMetrics/sessions/{requestId}/latency").Single();
                    Assert.Equal((23, 23), ((int)latency["value"], (int)latency["valueMax"]));
                }
                finally
                {
                    Registry.LocalMachine.DeleteSubKeyTree(OsHost.GroupPolicyPath, false);
                    shell.Kill();
                    shell.WaitForExit();
                    Directory.Delete(Path.GetDirectoryName(shellPath), true);
                }
            }
        }
    }
}
