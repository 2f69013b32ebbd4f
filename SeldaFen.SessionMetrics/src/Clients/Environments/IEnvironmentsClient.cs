using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionMetrics.Clients.Environments
{
    /// <summary>
    /// Contract for listing environment ids and deleting one environment. EnvironmentsClient
    /// refuses Guid.Empty in DeleteEnvironment.
    /// </summary>
    public interface IEnvironmentsClient
    {
        /// <summary>
        /// Fetches al the environment Id's
        /// </summary>
        Task<Guid[]> GetAllEnvironments();

        /// <summary>
        /// Deletes an environment
        /// </summary>
        /// <param name="environmentId">The environment id to delete</param>
        /// <returns>Task that completes when done</returns>
        Task DeleteEnvironment(Guid environmentId);
    }
}
