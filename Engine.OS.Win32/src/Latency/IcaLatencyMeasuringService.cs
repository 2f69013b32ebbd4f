/*
 * Binds the shared WMI-query latency measurement to RemotingProtocol.Ica and passes 5 to the base
 * constructor. TransformValue is not overridden here, so reported values are handled as the base
 * class defines.
 */
using Engine.OS.Win32.WMI;
using Engine.OS.Win32.WindowsSession;
using Microsoft.Extensions.Logging;

namespace Engine.OS.Win32.Latency
{
    public class IcaLatencyMeasuringService : SimpleWmiQueryMeasuringServiceBase
    {
        public IcaLatencyMeasuringService(IWmiQueryServiceFactory wmiQueryServiceFactory, ILogger<LatencyMeasuringServiceFactory> logger) : base(wmiQueryServiceFactory, logger, RemotingProtocol.Ica, 5)
        {
        }
    }
}
