namespace SeldaFen.SystemConfiguration
{
    /// <summary>
    /// Contains the configuration of the System Configuration
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// Fully Qualified Domain Name for this API instance.
        /// </summary>
        /// <value>Fully Qualified Domain Name for this API instance.</value>
        public string Fqdn { get; set; }
        /// <summary>
        /// Whether or not to allow self-signed certificates to be used. This setting is checked during the SSL Handshake.
        /// </summary>
        /// <value>Whether or not to allow self-signed certificates to be used. This setting is checked during the SSL Handshake.</value>
        public bool AllowUntrustedCertificates { get; set; }
        /// <summary>
        /// Product version number.
        /// </summary>
        /// <value>Product version number.</value>
        public string VersionNumber { get; set; }
    }
}
