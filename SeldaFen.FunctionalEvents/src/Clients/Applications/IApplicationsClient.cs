/*
 * Contract for removing one application by its Guid identifier.
 */
using System;
using System.Threading.Tasks;

namespace SeldaFen.FunctionalEvents.Clients.Applications
{
    public interface IApplicationsClient
    {
        Task DeleteApplication(Guid applicationId);
    }
}
