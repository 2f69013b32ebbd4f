/*
 * Declares environment calls that list environments as bare Guids and delete one environment by
 * Guid.
 */
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionRequests.Clients.Environments
{
    public interface IEnvironmentsService
    {
        Task<Guid[]> GetAllEnvironments();

        Task DeleteEnvironment(Guid environmentId);
    }
}
