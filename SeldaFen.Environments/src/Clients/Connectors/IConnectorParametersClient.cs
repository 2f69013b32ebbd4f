/*
 * Contract for listing the parameter definitions of one connector; ConnectorParametersClient
 * implements it.
 */
using SeldaFen.Environments.Connectors;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Connectors
{
    public interface IConnectorParametersClient
    {
        Task<ConnectorParameter[]> GetAllByConnectorId(string connectorId);
    }
}
