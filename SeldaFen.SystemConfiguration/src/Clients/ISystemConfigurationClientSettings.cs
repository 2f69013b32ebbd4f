using MideZa.Core.MicroServiceClients;

namespace SeldaFen.SystemConfiguration.Clients
{
    public interface ISystemConfigurationClientSettings : IClientSettings
    {
    }
}
