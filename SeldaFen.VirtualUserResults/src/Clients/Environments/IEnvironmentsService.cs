using System;
using System.Threading.Tasks;
using SeldaFen.VirtualUserResults.Dtos;
using MideZa.Core.Storage;

namespace SeldaFen.VirtualUserResults.Clients.Environments
{
    /// <summary>
    /// Contains endpoint-to request-mapping for all endpoints concerning environments
    /// </summary>
    public interface IEnvironmentsService
    {
        Task<Guid[]> GetAllEnvironments();

        /// <summary>
        /// A non-empty id is required; the shown implementation throws on Guid.Empty.
        /// </summary>
        Task DeleteEnvironment(Guid environmentId);
    }
}
