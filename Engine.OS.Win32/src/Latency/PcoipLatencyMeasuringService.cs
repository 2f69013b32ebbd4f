/*
 * Measures PCoIP latency by reusing the single-value WMI sampler with the predefined PCoIP query.
 * It samples every second and reports the counter unchanged.
 */
namespace Engine.OS.Win32.Latency
{
    using Engine.OS.Win32.WindowsSession;
    using Engine.OS.Win32.WMI;

    using Microsoft.Extensions.Logging;

    public class PcoipLatencyMeasuringService : SimpleWmiQueryMeasuringServiceBase
    {
        public PcoipLatencyMeasuringService(
            IWmiQueryServiceFactory wmiQueryServiceFactory,
            ILogger<LatencyMeasuringServiceFactory> logger)
            : base(wmiQueryServiceFactory, logger, RemotingProtocol.Pcoip, 1)
        {
        }
    }
}
