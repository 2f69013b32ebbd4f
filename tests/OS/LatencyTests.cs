using System;
using System.Linq;
using System.Threading.Tasks;
using Engine.OS.Win32.Latency;
using Engine.OS.Win32.WindowsSession;
using Engine.OS.Win32.WMI;
using Engine.Resources;
using WindowsSession = Engine.OS.Win32.WindowsSession.WindowsSession;
using Xunit;

namespace Tests.OS
{
    [Collection("OS")]
    public class LatencyTests
    {
        private static readonly string User = Environment.UserName;
        private static readonly int Session = System.Diagnostics.Process.GetCurrentProcess().SessionId;

        // Each query's placeholders ({SESSIONID}, {USERNAME}, {RDPTCPINSTANCE}) must be filled for its row to match.
        [Theory]
        [InlineData("Ica", "citrix_euem_RoundTrip", "{ 'SessionID': $S, 'RoundtripTime': 35 }", 35)]
        [InlineData("Pcoip", "Win32_PerfFormattedData_TeradiciPerf_PCoIPSessionNetworkStatistics", "{ 'Name': 'PCoIP Session $S $U', 'RoundTripLatencyms': '17' }", 17)]
        [InlineData("Blast", "Win32_PerfFormattedData_Counters_VMwareBlast", "{ 'Name': 'Blast Perf SID: $S', 'Estimatedrtt': 42000 }", 42)]
        [InlineData("Blast7Dot5", "Win32_PerfFormattedData_Counters_VMwareBlastSessionCounters", "{ 'Name': 'Session ID: $S; (main)', 'RTT': 23 }", 23)]
        [InlineData("Rdp", "Win32_PerfFormattedData_Counters_RemoteFXNetwork", "{ 'Name': 'RDP-Tcp 3', 'CurrentUDPRTT': 30, 'CurrentTCPRTT': 90, 'FECRate': 2, 'UDPSentRate': 10, 'TCPSentRate': 0 }", 32)]
        [InlineData("Rdp", "Win32_PerfFormattedData_Counters_RemoteFXNetwork", "{ 'Name': 'RDP-Tcp 3', 'CurrentUDPRTT': 0, 'CurrentTCPRTT': 90, 'FECRate': 0, 'UDPSentRate': 0, 'TCPSentRate': 500 }", 90)]
        [InlineData("Pcoip", "Win32_PerfFormattedData_TeradiciPerf_PCoIPSessionNetworkStatistics", "{ 'Name': 'PCoIP Session $S someone_else', 'RoundTripLatencyms': 17 }", -1)]
        [InlineData("None", "none", "{ }", -1)]
        public async Task EachServiceComputesItsLatencyFromTheWmiRows(string protocol, string wmiClass, string row, long expected)
        {
            Environment.SetEnvironmentVariable("SESSIONNAME", "RDP-Tcp#3");
            var data = $"{{ 'remotingProtocol': '{protocol}', 'wmi': {{ '{wmiClass}': [ {row.Replace("$S", Session.ToString()).Replace("$U", User)} ] }} }}";
            using (var host = new OsHost(data))
            {
                var service = host.Get<ILatencyMeasuringServiceFactory>().Create();
                service.StartLatencyReporting();

                Assert.Equal(expected, await service.LatencyInMilliseconds());
                service.StopLatencyReporting();
            }
        }

        [Fact]
        public async Task ValueThatIsNotANumberGivesNoLatency()
        {
            var data = $"{{ 'remotingProtocol': 'Pcoip', 'wmi': {{ 'Win32_PerfFormattedData_TeradiciPerf_PCoIPSessionNetworkStatistics': [ {{ 'Name': 'PCoIP Session {Session} {User}', 'RoundTripLatencyms': 'n/a' }} ] }} }}";
            using (var host = new OsHost(data))
            {
                var service = host.Get<ILatencyMeasuringServiceFactory>().Create();
                service.StartLatencyReporting();

                Assert.Equal(-1, await service.LatencyInMilliseconds());
                Assert.Equal(1, host.Log.Count(TextResources.Wmi.ErrorReadingPropertyNotValidNumber("RoundTripLatencyms", "n/a")));
            }
        }

        [Fact]
        public void FailingQueryAnswersNoRowsAndIsGivenUpAfterFiveFailures()
        {
            var query = SingleValueLatencyQueries.Queries[RemotingProtocol.Ica];
            using (var host = new OsHost("{ 'wmi': { } }"))
            using (var service = host.Get<IWmiQueryServiceFactory>().Create(query.WmiNamespace, query.WmiQuery))
            {
                Assert.All(Enumerable.Range(0, 7), _ => Assert.Empty(service.GetWmiResults(false)));

                Assert.Equal(5, host.Log.Count(TextResources.Wmi.ErrorWhileReadingQueryFromNamespace(
                    "SELECT RoundtripTime FROM citrix_euem_RoundTrip WHERE SessionID=" + Session, query.WmiNamespace, "Invalid class: citrix_euem_RoundTrip")));
                Assert.Equal(1, host.Log.Count(TextResources.Wmi.MeasuringMetricFailure(5)));
            }
        }

        [Theory]
        [InlineData("{ 'citrix_euem_RoundTrip': [ { 'SessionID': $S, 'RoundtripTime': 35 } ] }", null, "Ica")]
        [InlineData("{ 'Win32_PerfFormattedData_Counters_VMwareBlastSessionCounters': [ { 'Name': 'Session ID: $S; (main)', 'RTT': 5 } ] }", "RDP-Tcp#1", "Blast7Dot5")]
        [InlineData("{ }", "RDP-Tcp#1", "Rdp")]
        [InlineData("{ }", "Console", "None")]
        public void WindowsSessionFindsItsProtocolByTheQueryThatAnswers(string wmi, string sessionName, string expected)
        {
            Environment.SetEnvironmentVariable("SESSIONNAME", sessionName);
            using (var host = new OsHost($"{{ 'wmi': {wmi.Replace("$S", Session.ToString())} }}"))
            {
                var session = host.Get<WindowsSession>();

                Assert.Equal(expected, session.RemoteSession.RemotingProtocol.ToString());
                Assert.Equal(expected != "None", session.RemoteSession.IsRemoteSession);
            }
        }
    }
}
