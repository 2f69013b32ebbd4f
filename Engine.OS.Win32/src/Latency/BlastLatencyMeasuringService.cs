/*
 * Binds the shared WMI-query latency measurement to RemotingProtocol.Blast and passes 5 to the
 * base constructor.
 */
using Engine.OS.Win32.WMI;
using Engine.OS.Win32.WindowsSession;
using Microsoft.Extensions.Logging;

namespace Engine.OS.Win32.Latency
{
    public class BlastLatencyMeasuringService : SimpleWmiQueryMeasuringServiceBase
    {
        public BlastLatencyMeasuringService(IWmiQueryServiceFactory wmiQueryServiceFactory, ILogger<LatencyMeasuringServiceFactory> logger) : base(wmiQueryServiceFactory, logger, RemotingProtocol.Blast, 5)
        {
        }

        /// <summary>
        /// Integer division by 1000 truncates, so a reported 45999 becomes 45 and any value below
        /// 1000 becomes 0.
        /// </summary>
        protected override long TransformValue(long valueAsReported)
        {
            return valueAsReported / 1000;
        }
    }
}
