namespace Engine.OS.Win32.WMI
{
    /// <summary>
    /// The protocol over which the engine's session is remoted.
    /// </summary>
    public enum RemotingProtocol
    {
        None,
        Rdp,
        Ica,
        Pcoip,
        Blast,
        Blast7Dot5
    }
}
