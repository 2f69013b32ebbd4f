// Stand-in for the Windows session (WTS facts, logoff and restart): the user, host, culture and display come
// from this machine through 003's WindowsSession, the remoting protocol from the data file's
// "remotingProtocol", and Restart, Exit and Logoff end the engine's process, never this machine.
namespace WindowsHost
{
    using System;
    using System.Globalization;

    using Engine.OS.Win32.WindowsSession;
    using Engine.OS.Win32.WMI;

    using Microsoft.Extensions.Logging;

    public class WindowsSessionStandIn : IWindowsSession
    {
        private readonly WindowsSession _machineSession;
        private readonly HostData _hostData;
        private readonly ILogger<WindowsSession> _logger;

        public WindowsSessionStandIn(WindowsSession machineSession, HostData hostData, ILogger<WindowsSession> logger)
        {
            if (machineSession == null)
            {
                throw new ArgumentNullException(nameof(machineSession));
            }

            if (hostData == null)
            {
                throw new ArgumentNullException(nameof(hostData));
            }

            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _machineSession = machineSession;
            _hostData = hostData;
            _logger = logger;
        }

        public string Domain => _machineSession.Domain;

        public string UserName => _machineSession.UserName;

        public string Fqdn => _machineSession.Fqdn;

        public string HostName => _machineSession.HostName;

        public string OperatingSystem => Environment.OSVersion.VersionString;

        public CultureInfo Locale => _machineSession.Locale;

        public DisplayInfo Display => _machineSession.Display;

        public RemoteSessionInfo RemoteSession =>
            new RemoteSessionInfo(_hostData.Read()["remotingProtocol"]?.ToObject<RemotingProtocol>() ?? RemotingProtocol.None);

        // This machine runs no Windows, and a Linux kernel 6.1 must not read as Windows 7 (NT 6.1).
        public bool IsWindows7 => false;

        public void Restart()
        {
            EndEngine(nameof(Restart));
        }

        public void Exit()
        {
            EndEngine(nameof(Exit));
        }

        public void Logoff()
        {
            EndEngine(nameof(Logoff));
        }

        private void EndEngine(string request)
        {
            _logger.LogInformation($"{request} of the session: the engine's process ends here");
            Environment.Exit(0);
        }
    }
}
