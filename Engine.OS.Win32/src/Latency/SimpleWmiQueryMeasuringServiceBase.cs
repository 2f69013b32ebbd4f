/*
 * Samples latency from one WMI property for a protocol that has a predefined single-value query.
 * The constructor looks the query up by protocol, and StartLatencyReporting opens the WMI query
 * service. Each LatencyInMilliseconds call then waits the sampling interval, reads the first row
 * and passes the value through TransformValue, which subclasses may override. A lock serialises
 * query creation, reads and disposal, and after StopLatencyReporting every reading is -1.
 */
namespace Engine.OS.Win32.Latency
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Engine.OS.Win32.WindowsSession;
    using Engine.OS.Win32.WMI;
    using Engine.Resources;

    using Microsoft.Extensions.Logging;

    public class SimpleWmiQueryMeasuringServiceBase : ILatencyMeasuringService
    {
        private readonly IWmiQueryServiceFactory _wmiQueryServiceFactory;
        private readonly ILogger<LatencyMeasuringServiceFactory> _logger;
        private readonly KeyedLatencyQuery _query;
        private readonly int _samplingInterval;

        private readonly object _wmiServiceLock = new object();

        private bool _stopReporting;
        private IWmiQueryService _wmiQueryService;

        public SimpleWmiQueryMeasuringServiceBase(IWmiQueryServiceFactory wmiQueryServiceFactory, ILogger<LatencyMeasuringServiceFactory> logger, RemotingProtocol protocol, int samplingInterval)
        {
            if (wmiQueryServiceFactory == null)
            {
                throw new ArgumentNullException(nameof(wmiQueryServiceFactory));
            }

            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            // Protocols missing from SingleValueLatencyQueries, RDP among them, are rejected here
            // rather than on the first read.
            if (!SingleValueLatencyQueries.Queries.ContainsKey(protocol))
            {
                throw new ArgumentException(TextResources.Latency.NoPredefinedSingleValueQueryExistsForProtocol(protocol), nameof(protocol));
            }

            _wmiQueryServiceFactory = wmiQueryServiceFactory;
            _logger = logger;
            _query = SingleValueLatencyQueries.Queries[protocol];
            _samplingInterval = samplingInterval;
        }

        public async Task<long> LatencyInMilliseconds()
        {
            if (!_stopReporting)
            {
                // The delay comes before the query, so the value returned was read at the end of
                // the interval, not its start.
                await Task.Delay(_samplingInterval * 1000);
                return this.GetCurrentLatencyValue();
            }

            return -1;
        }

        private long GetCurrentLatencyValue()
        {
            long latency = -1;

            // Any failure is logged as a warning and yields -1 instead of throwing. This includes
            // a read before StartLatencyReporting, when the service is still null.
            try
            {
                Dictionary<string, double>[] queryResult;
                lock (_wmiServiceLock)
                {
                    queryResult = _wmiQueryService.GetWmiResults(false);
                }

                // With no rows the -1 default stays. Otherwise only the first row's configured
                // property is used, cast to long, which drops any fraction.
                if (queryResult.Any())
                {
                    latency = this.TransformValue((long)queryResult[0][_query.WmiProperty]);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(TextResources.Latency.ErrorReadingProtocolCounter(_query.Protocol, ex.Message));
            }

            return latency;
        }

        public void StartLatencyReporting()
        {
            _logger.LogInformation(TextResources.Latency.LatencyWillBeReportedForProtocol(_query.Protocol));

            try
            {
                lock (_wmiServiceLock)
                {
                    _wmiQueryService = _wmiQueryServiceFactory.Create(_query.WmiNamespace, _query.WmiQuery);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(TextResources.Latency.ErrorCreatingWmiQueryForProtocol(_query.Protocol, ex.Message));
                // Creation failures are logged and then rethrown, so the caller sees that
                // reporting never started.
                throw;
            }
        }

        public void StopLatencyReporting()
        {
            // The flag is set before disposal, so reads that have not yet passed the check return
            // -1.
            _stopReporting = true;

            _logger.LogInformation(TextResources.Latency.StoppedRecordingLatency());

            lock (_wmiServiceLock)
            {
                _wmiQueryService?.Dispose();
            }
        }

        /// <summary>
        /// Hook for subclasses to adjust the raw counter before it is returned; the default returns
        /// it unchanged.
        /// </summary>
        protected virtual long TransformValue(long valueAsReported)
        {
            return valueAsReported;
        }
    }
}
