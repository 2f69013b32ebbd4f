using MideZa.Core.MicroServiceClients;

namespace SeldaFen.VirtualUserResults.Clients
{
    public interface IVirtualUserResultsClientSettings : IClientSettings
    {
    }
}
