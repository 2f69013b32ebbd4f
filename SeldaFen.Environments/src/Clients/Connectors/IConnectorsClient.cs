/*
 * Contract for reading all connectors or one connector by its string id; ConnectorsClient
 * implements it.
 */
using SeldaFen.Environments.Connectors;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Connectors
{
    public interface IConnectorsClient
    {
        Task<Connector[]> GetAll();
        Task<Connector> GetById(string connectorId);
    }
}
