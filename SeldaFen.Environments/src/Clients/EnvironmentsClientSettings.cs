/*
 * Supplies the environments service address by passing the configuration key
 * "Services:EnvironmentsUrl" to the shared client settings base class.
 */
namespace SeldaFen.Environments.Clients
{
    using MideZa.Core.MicroServiceClients;
    using Microsoft.Extensions.Configuration;

    public class EnvironmentsClientSettings : ClientSettingsBase, IEnvironmentsClientSettings
    {
        public EnvironmentsClientSettings(IConfiguration configuration)
            : base(configuration, "Services:EnvironmentsUrl")
        { }
    }
}
