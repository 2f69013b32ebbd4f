namespace Engine.OS.Win32.WindowsSession
{
    using System.Globalization;

    /// <summary>
    /// The facts of the desktop session the engine runs in, and its end.
    /// </summary>
    public interface IWindowsSession
    {
        string Domain { get; }

        string UserName { get; }

        /// <summary>
        /// The DNS domain of the user.
        /// </summary>
        string Fqdn { get; }

        string HostName { get; }

        string OperatingSystem { get; }

        CultureInfo Locale { get; }

        DisplayInfo Display { get; }

        RemoteSessionInfo RemoteSession { get; }

        bool IsWindows7 { get; }

        void Restart();

        void Exit();

        void Logoff();
    }
}
