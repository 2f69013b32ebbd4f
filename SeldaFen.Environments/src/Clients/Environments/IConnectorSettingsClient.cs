/*
 * Contract for reading the connector settings of an environment and applying a
 * ConnectorSettingsUpdate to them; both calls are keyed by the environment id.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Environments.Environments.ConnectorSettings;

namespace SeldaFen.Environments.Clients.Environments
{
    public interface IConnectorSettingsClient
    {
        Task<ConnectorSettings> GetByEnvironment(Guid environmentId);
        Task Update(Guid environmentId, ConnectorSettingsUpdate connectorSettingsUpdate);
    }
}
