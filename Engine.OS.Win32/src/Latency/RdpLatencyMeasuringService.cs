/*
 * Measures RDP round-trip latency from RemoteFX network counters read through WMI.
 * StartLatencyReporting opens the query, using an unfiltered one on Windows 7. Each
 * LatencyInMilliseconds call then reads one result set, waits a second and turns the first row
 * into a UDP or TCP round trip plus the FEC rate. The chosen transport is remembered, so a sample
 * with no activity still reports through it, and each switch is logged once. A lock keeps start,
 * stop and read from touching the query service at once.
 */
namespace Engine.OS.Win32.Latency
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;

    using Engine.OS.Win32.WMI;
    using Engine.Resources;

    using Microsoft.Extensions.Logging;

    public class RdpLatencyMeasuringService : ILatencyMeasuringService
    {
        private const string WmiNamespace = @"root\cimv2";

        private const string WmiQuery =
            "Select CurrentUDPRTT,CurrentTCPRTT,FECRate,UDPSentRate,TCPSentRate " +
            "FROM Win32_PerfFormattedData_Counters_RemoteFXNetwork WHERE Name='{RDPTCPINSTANCE}'";

        private const string WmiQueryWin7 =
            "Select CurrentUDPRTT,CurrentTCPRTT,FECRate,UDPSentRate,TCPSentRate " +
            "FROM Win32_PerfFormattedData_Counters_RemoteFXNetwork";

        private const int SamplingInterval = 1;

        private readonly IWmiQueryServiceFactory _wmiQueryServiceFactory;
        private readonly bool _isWindows7;
        private readonly ILogger<LatencyMeasuringServiceFactory> _logger;

        private readonly object _wmiServiceLock = new object();

        private bool _stopReporting;
        /// <summary>
        /// This stays null until the first sample picks a transport; true means UDP and false means
        /// TCP.
        /// </summary>
        private bool? _lastMeasurementUsedUdp;
        private IWmiQueryService _wmiQueryService;

        /// <summary>
        /// Holds the localized UDP or TCP label of the transport in use, set only when the
        /// transport changes.
        /// </summary>
        public string RemotingProtocol { get; private set; }

        public RdpLatencyMeasuringService(
            IWmiQueryServiceFactory wmiQueryServiceFactory,
            bool isWindows7,
            ILogger<LatencyMeasuringServiceFactory> logger)
        {
            if (wmiQueryServiceFactory == null)
            {
                throw new ArgumentNullException(nameof(wmiQueryServiceFactory));
            }

            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _wmiQueryServiceFactory = wmiQueryServiceFactory;
            _isWindows7 = isWindows7;
            _logger = logger;
        }

        public async Task<long> LatencyInMilliseconds()
        {
            // Before StartLatencyReporting or after StopLatencyReporting, no query runs and -1 is
            // returned at once, without the wait.
            if (!_stopReporting && _wmiQueryService != null)
            {
                Dictionary<string, double>[] results;
                lock (_wmiServiceLock)
                {
                    // The read happens before the delay, so the value returned is the counter as
                    // it stood when the call began.
                    results = _wmiQueryService.GetWmiResults(false);
                }

                await Task.Delay(SamplingInterval * 1000);
                return GetRdpCounterValue(results);
            }

            return -1;
        }

        private long GetRdpCounterValue(Dictionary<string, double>[] results)
        {
            int latency = -1;

            if (results.Length == 0)
            {
                return -1;
            }

            const int ThresholdForSwitchingToTcp = 300;
            var result = results[0];

            // Counters are read by lowercase property names from the first row only, and the casts
            // to int drop any fraction.
            var udpSendRate = (int)result["udpsentrate"];
            var tcpSendRate = (int)result["tcpsentrate"];
            var fecRate = (int)result["fecrate"];
            var remoteFxUdp = (int)result["currentudprtt"] + fecRate;
            var remoteFxTcp = (int)result["currenttcprtt"] + fecRate;

            // UDP is chosen if it is sending, has a round trip, or the TCP round trip reaches 300.
            // For example, sent rates 0, UDP RTT 0, TCP RTT 310 and FEC 2 give a TCP value of 312,
            // which is at least 300, so the UDP value 2 is returned.
            if (udpSendRate > 0 || remoteFxUdp > 0 || remoteFxTcp >= ThresholdForSwitchingToTcp)
            {
                latency = remoteFxUdp;
                this.LogSwitchToUdp(startUsingUdp: true);
            }
            else if (tcpSendRate > 0 || remoteFxTcp > 0)
            {
                latency = remoteFxTcp;
                this.LogSwitchToUdp(startUsingUdp: false);
            }
            else
            {
                // With no activity on either transport, the previous choice is reused. On the very
                // first sample the field is still null, so -1 is returned.
                if (_lastMeasurementUsedUdp == true)
                {
                    latency = remoteFxUdp;
                }
                else if (_lastMeasurementUsedUdp == false)
                {
                    latency = remoteFxTcp;
                }
            }

            return latency;
        }

        public void StartLatencyReporting()
        {
            _logger.LogInformation(TextResources.Latency.LatencyWillBeReportedForProtocol(TextResources.Latency.Rdp()));

            // The Windows 7 query has no Name filter and can return rows for every instance; only
            // the first row is used.
            var query = GetQueryFromOsVersion();

            lock (_wmiServiceLock)
            {
                _wmiQueryService = _wmiQueryServiceFactory.Create(WmiNamespace, query);
            }
        }

        private string GetQueryFromOsVersion()
        {
            string query;

            if (_isWindows7)
            {
                _logger.LogInformation(TextResources.Latency.WindowsDetectedUsingWmiQueryWithoutSessionNameFilter());
                query = WmiQueryWin7;
            }
            else
            {
                query = WmiQuery;
            }

            return query;
        }

        public void StopLatencyReporting()
        {
            // Disposal takes the same lock as reads, so it never overlaps a running query.
            // Afterwards the flag makes reads return -1.
            lock (_wmiServiceLock)
            {
                _wmiQueryService?.Dispose();
            }

            _stopReporting = true;
        }

        private void LogSwitchToUdp(bool startUsingUdp)
        {
            // Against a null field the comparison is true, so the first choice is always recorded
            // and logged; after that, only real switches are.
            if (startUsingUdp != _lastMeasurementUsedUdp)
            {
                _lastMeasurementUsedUdp = startUsingUdp;

                RemotingProtocol = startUsingUdp ? TextResources.Latency.Udp() : TextResources.Latency.Tcp();

                _logger.LogInformation(TextResources.Latency.SwitchingLatencyMeasurement(RemotingProtocol));
            }
        }
    }
}
