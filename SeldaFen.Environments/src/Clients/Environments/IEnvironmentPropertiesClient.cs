/*
 * Contract for the properties of one environment: list them, create one, or read, update or delete
 * one by its string id. Every call is scoped by the environment id, and Create returns an
 * IHttpCreationResponse rather than a typed resource.
 */
using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Environments.Properties;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Environments
{
    public interface IEnvironmentPropertiesClient
    {
        Task<EnvironmentProperty[]> GetByEnvironment(Guid environmentId);
        Task<EnvironmentProperty> GetById(Guid environmentId, string environmentPropertyId);
        Task<IHttpCreationResponse> Create(Guid environmentId, NewEnvironmentProperty newEnvironmentProperty);
        Task Update(Guid environmentId, string environmentPropertyId, EnvironmentPropertyUpdate environmentPropertyUpdate);
        Task Delete(Guid environmentId, string environmentPropertyId);
    }
}
