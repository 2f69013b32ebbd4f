/*
 * Reads the functional events service address from configuration, passing the configuration and
 * the key Services:FunctionalEventsUrl to ClientSettingsBase.
 */
using MideZa.Core.MicroServiceClients;
using Microsoft.Extensions.Configuration;

namespace SeldaFen.FunctionalEvents.Clients
{
    public class FunctionalEventsClientSettings : ClientSettingsBase, IFunctionalEventsClientSettings
    {
        public FunctionalEventsClientSettings(IConfiguration configuration)
        : base(configuration, "Services:FunctionalEventsUrl")
        {
        }
    }
}
