// Stand-in for WMI on the Windows host: Mono's System.Management answers NotImplementedException, so the
// queries that 003's WmiQueryServiceFactory fills in are answered from the "wmi" tables of the data file.
namespace WindowsHost
{
    using System;

    using Engine.OS.Win32.Management;
    using Engine.OS.Win32.WMI;

    using Microsoft.Extensions.Logging;

    public class WmiQueryServiceFactoryStandIn : WmiQueryServiceFactory
    {
        private readonly HostData _hostData;

        public WmiQueryServiceFactoryStandIn(HostData hostData, ILogger<WmiQueryService> logger)
            : base(new ManagementObjectSearcherWrapperFactory(), logger)
        {
            if (hostData == null)
            {
                throw new ArgumentNullException(nameof(hostData));
            }

            _hostData = hostData;
        }

        protected override IWmiQueryService CreateService(string wmiNamespace, string parsedQuery)
        {
            return new WmiQueryServiceStandIn(_hostData, wmiNamespace, parsedQuery, Logger);
        }
    }
}
