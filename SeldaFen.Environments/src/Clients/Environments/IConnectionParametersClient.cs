/*
 * Contract for reading the connector parameter values of an environment and updating them, either
 * as a whole array or as a single parameter id with its value.
 */
using SeldaFen.Environments.Connectors;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Environments
{
    public interface IConnectionParametersClient
    {
        Task<ConnectorParameterValue[]> GetAllByEnvironmentId(Guid environmentId);
        Task Update(Guid environmentId, ConnectorParameterValue[] connectorParameterValues);
        Task Update(Guid environmentId, string parameterId, string parameterValue);
    }
}
