using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Environments.Clients
{
    public interface IEnvironmentsClientSettings : IClientSettings
    {
    }
}
