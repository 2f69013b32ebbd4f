/*
 * Settings for the content delivery clients; the constructor hands the configuration and the key
 * Services:ContentDeliveryUrl to ClientSettingsBase.
 */
using MideZa.Core.MicroServiceClients;
using Microsoft.Extensions.Configuration;

namespace SeldaFen.ContentDelivery.Clients
{
    public class ContentDeliveryClientSettings: ClientSettingsBase, IContentDeliveryClientSettings
    {
        public ContentDeliveryClientSettings(IConfiguration configuration) : base(configuration, key: "Services:ContentDeliveryUrl") { }
    }
}
