using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Applications.Clients
{
    public interface IApplicationsClientSettings : IClientSettings
    {
    }
}
