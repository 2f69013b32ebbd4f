namespace Engine.OS.Win32.WMI
{
    using System;

    using Engine.OS.Win32.Management;
    using Engine.Resources;

    using Microsoft.Extensions.Logging;

    using Process = System.Diagnostics.Process;

    public class WmiQueryServiceFactory : IWmiQueryServiceFactory
    {
        private const string SessionIdPlaceholder = "{SESSIONID}";
        private const string UserNamePlaceholder = "{USERNAME}";
        private const string RdpTcpInstancePlaceholder = "{RDPTCPINSTANCE}";

        private readonly IManagementObjectSearcherWrapperFactory _managementObjectSearcherWrapperFactory;
        private readonly ILogger<WmiQueryService> _logger;

        public WmiQueryServiceFactory(IManagementObjectSearcherWrapperFactory managementObjectSearcherWrapperFactory, ILogger<WmiQueryService> logger)
        {
            if (managementObjectSearcherWrapperFactory == null)
            {
                throw new ArgumentNullException(nameof(managementObjectSearcherWrapperFactory));
            }

            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _managementObjectSearcherWrapperFactory = managementObjectSearcherWrapperFactory;
            _logger = logger;
        }

        protected ILogger<WmiQueryService> Logger => _logger;

        public IWmiQueryService Create(string wmiNamespace, string wmiQuery)
        {
            var parsedQuery = ParseQuery(wmiQuery);
            _logger.LogTrace(TextResources.Wmi.ReadingWmiNamespaceWithQuery(wmiNamespace, parsedQuery));

            return CreateService(wmiNamespace, parsedQuery);
        }

        /// <summary>
        /// Creates the service that runs the query with its placeholders filled in.
        /// </summary>
        protected virtual IWmiQueryService CreateService(string wmiNamespace, string parsedQuery)
        {
            return new WmiQueryService(_managementObjectSearcherWrapperFactory.Create(wmiNamespace, parsedQuery), wmiNamespace, parsedQuery, _logger);
        }

        private static string ParseQuery(string wmiQuery)
        {
            // The RemoteFX counters name their instance after the session ("RDP-Tcp#2" answers as "RDP-Tcp 2").
            var rdpTcpInstance = (Environment.GetEnvironmentVariable("SESSIONNAME") ?? string.Empty).Replace('#', ' ');

            return wmiQuery
                .Replace(SessionIdPlaceholder, Process.GetCurrentProcess().SessionId.ToString())
                .Replace(UserNamePlaceholder, Environment.UserName)
                .Replace(RdpTcpInstancePlaceholder, rdpTcpInstance);
        }
    }
}
