/*
 * Contract for reading the configuration of an environment and applying a ConfigurationUpdate to
 * it; both calls are keyed by the environment id.
 */
using SeldaFen.Environments.Environments.Configurations;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Environments
{
    public interface IConfigurationClient
    {
        Task<Configuration> GetByEnvironmentIdAsync(Guid environmentId);
        Task Update(Guid environmentId, ConfigurationUpdate configurationUpdate);
    }
}
