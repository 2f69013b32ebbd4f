using MideZa.Core.MicroServiceClients;

using Microsoft.Extensions.Configuration;

namespace SeldaFen.VirtualUserResults.Clients
{
    /// <summary>
    /// This dependency will allow for the Virtual User Results Base Url to be settable based on configuration.
    /// </summary>
    public class VirtualUserResultsClientSettings : ClientSettingsBase, IVirtualUserResultsClientSettings
    {
        /// <summary>
        /// The base URL comes from the configuration key Services:VirtualUserResultsUrl, which is
        /// passed to ClientSettingsBase.
        /// </summary>
        public VirtualUserResultsClientSettings(IConfiguration configuration) : base(configuration, "Services:VirtualUserResultsUrl") { }
    }
}
