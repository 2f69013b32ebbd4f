/*
 * Passes the configuration key Services:TechnicalEventsUrl to ClientSettingsBase;
 * TechnicalEventsClient reads the resulting Host once, in its constructor.
 */
using MideZa.Core.MicroServiceClients;
using Microsoft.Extensions.Configuration;

namespace SeldaFen.TechnicalEvents.Clients
{
    public class TechnicalEventsClientSettings : ClientSettingsBase, ITechnicalEventsClientSettings
    {
        public TechnicalEventsClientSettings(IConfiguration configuration) : base(configuration, "Services:TechnicalEventsUrl")
        {
        }
    }
}
