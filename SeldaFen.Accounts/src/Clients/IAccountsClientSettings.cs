using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Accounts.Clients
{
    public interface IAccountsClientSettings : IClientSettings
    {
    }
}
