using MideZa.Core.Storage;
using System;
using System.Threading.Tasks;

namespace SeldaFen.VirtualUserResults.Clients.Applications
{
    /// <summary>
    /// Contains endpoint-to request-mapping for all endpoints concerning applications
    /// </summary>
    public interface IApplicationsService
    {
        /// <summary>
        /// Callers must pass a non-empty id; the shown implementation throws otherwise.
        /// </summary>
        Task DeleteApplication(Guid applicationId);
    }
}
