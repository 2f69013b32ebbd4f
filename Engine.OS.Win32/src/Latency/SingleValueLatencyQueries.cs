/*
 * Maps each remoting protocol that has a single WMI latency counter to its namespace, query and
 * property name. The four entries cover ICA, Blast, Blast 7.5 and PCoIP. RDP reads several
 * counters and has its own service.
 */
namespace Engine.OS.Win32.Latency
{
    using System.Collections.Generic;

    using Engine.OS.Win32.WindowsSession;
    using Engine.OS.Win32.WMI;

    public static class SingleValueLatencyQueries
    {
        /// <summary>
        /// Braced tokens such as {SESSIONID} and {USERNAME} stay in the query text as written. The
        /// last argument names the property read from the first result row.
        /// </summary>
        public static IReadOnlyDictionary<RemotingProtocol, KeyedLatencyQuery> Queries =
            new Dictionary<RemotingProtocol, KeyedLatencyQuery>
            {
                [RemotingProtocol.Ica] = new KeyedLatencyQuery(
                    RemotingProtocol.Ica,
                    @"root\citrix\euem",
                    "SELECT RoundtripTime FROM citrix_euem_RoundTrip WHERE SessionID={SESSIONID}",
                    "RoundtripTime"),
                [RemotingProtocol.Blast] = new KeyedLatencyQuery(
                    RemotingProtocol.Blast,
                    @"root\cimv2",
                    "Select Estimatedrtt FROM Win32_PerfFormattedData_Counters_VMwareBlast WHERE Name='Blast Perf SID: {SESSIONID}'",
                    "Estimatedrtt"),
                [RemotingProtocol.Blast7Dot5] = new KeyedLatencyQuery(
                    RemotingProtocol.Blast7Dot5,
                    @"root\cimv2",
                    "Select RTT FROM Win32_PerfFormattedData_Counters_VMwareBlastSessionCounters WHERE Name='Session ID: {SESSIONID}; (main)'",
                    "RTT"),
                [RemotingProtocol.Pcoip] = new KeyedLatencyQuery(
                    RemotingProtocol.Pcoip,
                    @"root\cimv2",
                    "Select RoundTripLatencyms FROM Win32_PerfFormattedData_TeradiciPerf_PCoIPSessionNetworkStatistics WHERE Name='PCoIP Session {SESSIONID} {USERNAME}'",
                    "RoundTripLatencyms")
            };
    }
}
