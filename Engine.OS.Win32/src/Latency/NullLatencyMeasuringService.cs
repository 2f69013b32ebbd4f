/*
 * Latency service for sessions whose protocol has no measurement. It queries nothing, logs that
 * latency will not be reported, and returns -1 for every reading.
 */
namespace Engine.OS.Win32.Latency
{
    using System;
    using System.Threading.Tasks;

    using Engine.Resources;

    using Microsoft.Extensions.Logging;

    public class NullLatencyMeasuringService : ILatencyMeasuringService
    {
        private readonly ILogger<LatencyMeasuringServiceFactory> _logger;

        public NullLatencyMeasuringService(ILogger<LatencyMeasuringServiceFactory> logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _logger = logger;
        }

        public async Task<long> LatencyInMilliseconds()
        {
            // The one-second wait matches the pace of the RDP and PCoIP services, so a polling
            // loop runs no faster here.
            await Task.Delay(1000);
            return -1;
        }

        public void StartLatencyReporting()
        {
            _logger.LogInformation(TextResources.Latency.LatencyWillNotBeReported());
        }

        public void StopLatencyReporting()
        {
        }
    }
}
