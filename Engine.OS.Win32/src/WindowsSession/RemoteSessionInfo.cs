namespace Engine.OS.Win32.WindowsSession
{
    using Engine.OS.Win32.WMI;

    /// <summary>
    /// Whether the session is remoted, and over which protocol.
    /// </summary>
    public class RemoteSessionInfo
    {
        public RemoteSessionInfo(RemotingProtocol remotingProtocol)
        {
            RemotingProtocol = remotingProtocol;
        }

        public bool IsRemoteSession => RemotingProtocol != RemotingProtocol.None;

        public RemotingProtocol RemotingProtocol { get; }
    }
}
