using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using Engine.OS.Win32.LoginTimes;
using Engine.OS.Win32.WindowsIdentityService;
using Engine.Resources;
using Process = System.Diagnostics.Process;
using Microsoft.Win32;
using Xunit;

namespace Tests.OS
{
    [Collection("OS")]
    public class LoginTimesTests : IDisposable
    {
        private const string Total = "total_login_time";
        private const string WinlogonPath = @"Software\Microsoft\Windows NT\CurrentVersion\Winlogon";

        private static readonly DateTime Connection = DateTime.UtcNow.AddMinutes(-1);
        private static readonly int Session = Process.GetCurrentProcess().SessionId;

        private readonly string _shellPath = OsHost.NamedCopyOfSleep("shell_");
        private readonly Process _shell;

        // The user's shell, named in the registry, is a process of its own that starts after the connection.
        public LoginTimesTests()
        {
            _shell = Process.Start(_shellPath, "60");
            using (var key = Registry.CurrentUser.CreateSubKey(WinlogonPath))
            {
                key.SetValue("Shell", _shellPath);
            }
        }

        private static string Event(int id, double secondsAfterConnection)
            => $"{{ 'eventId': {id}, 'sessionId': {Session}, 'timeUtc': '{Connection.AddSeconds(secondsAfterConnection):o}' }}";

        // Each test reads the group policies of a user of its own, so that no earlier run's registry keys count.
        private static OsHost Host(string data)
        {
            var host = new OsHost(data);
            WindowsIdentityService.UserSid = new SecurityIdentifier($"S-1-5-21-{Guid.NewGuid().GetHashCode() & int.MaxValue}-1-2-1001");
            return host;
        }

        private Task<IDictionary<string, TimeSpan>> ReadLoginTimes(OsHost host)
            => host.Get<ILoginTimesReader>().GetLoginTimes(Connection, Total, null);

        [Fact]
        public async Task ComputesEachStepFromTheEventsRegistryAndShell()
        {
            using (var host = Host($"{{ 'events': [ {Event(1, 3)}, {Event(2, 7.5)} ] }}"))
            {
                OsHost.WriteGroupPolicyTimes(Connection, 8, 10.25);

                var times = await ReadLoginTimes(host);

                Assert.Equal(TimeSpan.FromSeconds(3), times[LoginStepIds.Connection]);
                Assert.Equal(TimeSpan.FromSeconds(4.5), times[LoginStepIds.UserProfile]);
                Assert.Equal(TimeSpan.FromSeconds(2.25), times[LoginStepIds.GroupPolicies]);
                Assert.InRange((times[Total] - (_shell.StartTime.ToUniversalTime() - Connection)).Duration(), TimeSpan.Zero, TimeSpan.FromSeconds(1));
            }
        }

        [Theory]
        [InlineData("", "group_policies,total_login_time")]
        [InlineData("E1", "connection,group_policies,total_login_time")]
        [InlineData("E1,E2-early", "connection,group_policies,total_login_time")]
        [InlineData("E1-before-connection,E2", "group_policies,total_login_time,user_profile")]
        public async Task MissingOrInconsistentEventsLeaveTheirStepsOut(string events, string expectedSteps)
        {
            var eventData = events.Split(',').Where(e => e != "").Select(e =>
                e == "E1" ? Event(1, 3) : e == "E2" ? Event(2, 7.5) : e == "E2-early" ? Event(2, 1) : Event(1, -2));
            using (var host = Host($"{{ 'events': [ {string.Join(",", eventData)} ] }}"))
            {
                OsHost.WriteGroupPolicyTimes(Connection, 8, 10);

                var times = await ReadLoginTimes(host);

                Assert.Equal(expectedSteps, string.Join(",", times.Keys.OrderBy(k => k)));
            }
        }

        [Fact]
        public async Task RetriesGroupPoliciesUntilTheRegistryHoldsThem()
        {
            using (var host = Host("{ }"))
            {
                var reading = ReadLoginTimes(host);
                await Task.Delay(1000);
                OsHost.WriteGroupPolicyTimes(Connection, 8, 9);

                var times = await reading;

                Assert.Equal(TimeSpan.FromSeconds(1), times[LoginStepIds.GroupPolicies]);
                Assert.Contains(TextResources.LoginTimes.RetryingLoginStep("group_policies"), host.Log.Messages);
            }
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(OsHost.GroupPolicyPath, false);
            using (var key = Registry.CurrentUser.OpenSubKey(WinlogonPath, true))
            {
                key?.DeleteValue("Shell", false);
            }

            _shell.Kill();
            _shell.WaitForExit();
            Directory.Delete(Path.GetDirectoryName(_shellPath), true);
        }
    }
}
