/*
 * Supplies the settings object that clients read Host from. It hands ClientSettingsBase the
 * configuration and the SystemConfigurationUrl key in the Services section, where the colon is
 * IConfiguration's section separator.
 */
using MideZa.Core.MicroServiceClients;
using Microsoft.Extensions.Configuration;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients
{
    public class SystemConfigurationClientSettings : ClientSettingsBase, ISystemConfigurationClientSettings
    {
        public SystemConfigurationClientSettings(IConfiguration configuration) : base(configuration, "Services:SystemConfigurationUrl")
        {
        }
    }
}
