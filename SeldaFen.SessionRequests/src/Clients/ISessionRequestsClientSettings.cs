using MideZa.Core.MicroServiceClients;

namespace SeldaFen.SessionRequests.Clients
{
    public interface ISessionRequestsClientSettings : IClientSettings
    {
    }
}
