/*
 * Declares one asynchronous call that deletes an application by its Guid.
 */
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionRequests.Clients.Applications
{
    public interface IApplicationsService
    {
        Task DeleteApplication(Guid applicationId);
    }
}
