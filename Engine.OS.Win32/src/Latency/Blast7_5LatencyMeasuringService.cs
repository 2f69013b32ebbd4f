/*
 * Binds the shared WMI-query latency measurement to RemotingProtocol.Blast7Dot5 and passes 5 to
 * the base constructor. TransformValue returns each reported value unchanged.
 */
using Engine.OS.Win32.WMI;
using Engine.OS.Win32.WindowsSession;
using Microsoft.Extensions.Logging;

namespace Engine.OS.Win32.Latency
{
    public class Blast7_5LatencyMeasuringService : SimpleWmiQueryMeasuringServiceBase
    {
        public Blast7_5LatencyMeasuringService(IWmiQueryServiceFactory wmiQueryServiceFactory, ILogger<LatencyMeasuringServiceFactory> logger) : base(wmiQueryServiceFactory, logger, RemotingProtocol.Blast7Dot5, 5)
        {
        }

        protected override long TransformValue(long valueAsReported)
        {
            return valueAsReported;
        }
    }
}
