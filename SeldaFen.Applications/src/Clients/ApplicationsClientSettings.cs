/*
 * Client settings for the Applications service. The base class receives the configuration and the
 * key Services:ApplicationsUrl, and each client takes its base address from Host.
 */
using MideZa.Core.MicroServiceClients;
using Microsoft.Extensions.Configuration;

namespace SeldaFen.Applications.Clients
{
    public class ApplicationsClientSettings : ClientSettingsBase, IApplicationsClientSettings
    {
        public ApplicationsClientSettings(IConfiguration configuration)
            : base(configuration, "Services:ApplicationsUrl")
        {
        }
    }
}
