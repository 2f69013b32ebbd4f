/*
 * Picks the latency measuring service that matches the remoting protocol of the current Windows
 * session. Every service it builds shares this factory's WMI query factory and logger, and the RDP
 * service also gets the Windows 7 flag. The returned service has not started sampling yet: the
 * shown services open their WMI query only in StartLatencyReporting.
 */
namespace Engine.OS.Win32.Latency
{
    using System;

    using Engine.OS.Win32.WindowsSession;
    using Engine.OS.Win32.WMI;

    using Microsoft.Extensions.Logging;

    public class LatencyMeasuringServiceFactory : ILatencyMeasuringServiceFactory
    {
        private readonly IWindowsSession _windowsSession;

        private readonly IWmiQueryServiceFactory _wmiQueryServiceFactory;

        private readonly ILogger<LatencyMeasuringServiceFactory> _logger;

        public LatencyMeasuringServiceFactory(
            IWindowsSession windowsSession,
            IWmiQueryServiceFactory wmiQueryServiceFactory,
            ILogger<LatencyMeasuringServiceFactory> logger)
        {
            if (windowsSession == null)
            {
                throw new ArgumentNullException(nameof(windowsSession));
            }

            if (wmiQueryServiceFactory == null)
            {
                throw new ArgumentNullException(nameof(wmiQueryServiceFactory));
            }

            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _windowsSession = windowsSession;
            _wmiQueryServiceFactory = wmiQueryServiceFactory;
            _logger = logger;
        }

        public ILatencyMeasuringService Create()
        {
            ILatencyMeasuringService measuringService;

            // The protocol is read from the session on each Create call rather than cached at
            // construction, so two calls can yield different service types.
            switch (_windowsSession.RemoteSession.RemotingProtocol)
            {
                case RemotingProtocol.Rdp:
                    // RDP needs the Windows 7 flag because on that version it switches to a query
                    // without the instance filter.
                    measuringService = new RdpLatencyMeasuringService(_wmiQueryServiceFactory, _windowsSession.IsWindows7, _logger);
                    break;
                case RemotingProtocol.Ica:
                    measuringService = new IcaLatencyMeasuringService(_wmiQueryServiceFactory, _logger);
                    break;
                case RemotingProtocol.Pcoip:
                    measuringService = new PcoipLatencyMeasuringService(_wmiQueryServiceFactory, _logger);
                    break;
                case RemotingProtocol.Blast:
                    measuringService = new BlastLatencyMeasuringService(_wmiQueryServiceFactory, _logger);
                    break;
                case RemotingProtocol.Blast7Dot5:
                    measuringService = new Blast7_5LatencyMeasuringService(_wmiQueryServiceFactory, _logger);
                    break;
                default:
                    // Any protocol not listed here falls back to a service that never queries WMI
                    // and reports -1.
                    measuringService = new NullLatencyMeasuringService(_logger);
                    break;
            }

            return measuringService;
        }
    }
}
