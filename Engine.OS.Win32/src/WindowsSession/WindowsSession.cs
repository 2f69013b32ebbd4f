namespace Engine.OS.Win32.WindowsSession
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Windows.Forms;

    using Engine.OS.Win32.Latency;
    using Engine.OS.Win32.RegistryReader;
    using Engine.OS.Win32.WMI;
    using Engine.Resources;

    using Microsoft.Extensions.Logging;
    using Microsoft.Win32;

    using Process = System.Diagnostics.Process;

    public class WindowsSession : IWindowsSession
    {
        private const string CurrentVersionPath = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
        private const string RdpSessionNamePrefix = "RDP-Tcp";

        private readonly IWmiQueryServiceFactory _wmiQueryServiceFactory;
        private readonly IWindowsRegistryReader _windowsRegistryReader;
        private readonly ILogger<WindowsSession> _logger;
        private readonly Lazy<RemoteSessionInfo> _remoteSession;

        public WindowsSession(IWmiQueryServiceFactory wmiQueryServiceFactory, IWindowsRegistryReader windowsRegistryReader, ILogger<WindowsSession> logger)
        {
            if (wmiQueryServiceFactory == null)
            {
                throw new ArgumentNullException(nameof(wmiQueryServiceFactory));
            }

            if (windowsRegistryReader == null)
            {
                throw new ArgumentNullException(nameof(windowsRegistryReader));
            }

            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _wmiQueryServiceFactory = wmiQueryServiceFactory;
            _windowsRegistryReader = windowsRegistryReader;
            _logger = logger;
            _remoteSession = new Lazy<RemoteSessionInfo>(ReadRemoteSession);
        }

        public string Domain => Environment.UserDomainName;

        public string UserName => Environment.UserName;

        public string Fqdn => IPGlobalProperties.GetIPGlobalProperties().DomainName;

        public string HostName => Environment.MachineName;

        public string OperatingSystem => _windowsRegistryReader.GetRegistryStringValue(Registry.LocalMachine, CurrentVersionPath, "ProductName");

        public CultureInfo Locale => CultureInfo.CurrentCulture;

        public DisplayInfo Display
        {
            get
            {
                var bounds = Screen.PrimaryScreen.Bounds;
                using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return new DisplayInfo((ushort)bounds.Height, (ushort)bounds.Width, (ushort)Math.Round(graphics.DpiX * 100 / 96));
                }
            }
        }

        public RemoteSessionInfo RemoteSession => _remoteSession.Value;

        public bool IsWindows7 => Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1;

        public void Restart()
        {
            Process.Start("shutdown", "/r /t 0");
        }

        public void Exit()
        {
            Console.WriteLine(TextResources.WindowsSession.PressEnterToExit());
            Console.ReadLine();
            Environment.Exit(0);
        }

        public void Logoff()
        {
            Process.Start("shutdown", "/l");
        }

        private RemoteSessionInfo ReadRemoteSession()
        {
            var sessionName = Environment.GetEnvironmentVariable("SESSIONNAME");
            _logger.LogInformation(TextResources.WindowsSession.FoundSessionName(sessionName));

            foreach (RemotingProtocol protocol in Enum.GetValues(typeof(RemotingProtocol)))
            {
                if (protocol == RemotingProtocol.None)
                {
                    continue;
                }

                if (!SingleValueLatencyQueries.Queries.TryGetValue(protocol, out var query))
                {
                    _logger.LogTrace(TextResources.WindowsSession.ProtocolHasNoPredefinedArguments(protocol));
                    continue;
                }

                if (QueryAnswers(query))
                {
                    return new RemoteSessionInfo(protocol);
                }
            }

            var isRdpSession = sessionName != null && sessionName.StartsWith(RdpSessionNamePrefix, StringComparison.OrdinalIgnoreCase);
            return new RemoteSessionInfo(isRdpSession ? RemotingProtocol.Rdp : RemotingProtocol.None);
        }

        private bool QueryAnswers(KeyedLatencyQuery query)
        {
            _logger.LogTrace(TextResources.WindowsSession.CheckingProtocolForValidWmiQuery(query.Protocol));

            try
            {
                using (var wmiQueryService = _wmiQueryServiceFactory.Create(query.WmiNamespace, query.WmiQuery))
                {
                    if (wmiQueryService.GetWmiResults(false).Any(row => row.ContainsKey(query.WmiProperty)))
                    {
                        return true;
                    }
                }

                _logger.LogTrace(TextResources.WindowsSession.WmiPropertyValueNotPresentInResults(query.WmiProperty));
            }
            catch (Exception ex)
            {
                _logger.LogTrace(TextResources.WindowsSession.QueryOfProtocolFailedWithException(query.Protocol, ex.Message));
            }

            return false;
        }
    }
}
