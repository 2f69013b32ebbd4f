/*
 * Contract for removing an application by its id; ApplicationsClient implements it.
 */
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Applications
{
    public interface IApplicationsClient
    {
        Task DeleteApplication(Guid applicationId);
    }
}
