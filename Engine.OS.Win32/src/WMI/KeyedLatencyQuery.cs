namespace Engine.OS.Win32.WMI
{
    /// <summary>
    /// A WMI query that answers one latency value of a remoting protocol in one property.
    /// </summary>
    public class KeyedLatencyQuery
    {
        public KeyedLatencyQuery(RemotingProtocol protocol, string wmiNamespace, string wmiQuery, string wmiProperty)
        {
            Protocol = protocol;
            WmiNamespace = wmiNamespace;
            WmiQuery = wmiQuery;
            WmiProperty = wmiProperty;
        }

        public RemotingProtocol Protocol { get; }

        public string WmiNamespace { get; }

        public string WmiQuery { get; }

        public string WmiProperty { get; }
    }
}
