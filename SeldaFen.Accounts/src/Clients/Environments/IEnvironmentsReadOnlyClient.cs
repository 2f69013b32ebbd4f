/*
 * Read-only environment access that returns only the environment ids.
 */
using System;
using System.Threading.Tasks;

namespace SeldaFen.Accounts.Clients.Environments
{
    public interface IEnvironmentsReadOnlyClient
    {
        Task<Guid[]> GetAllEnvironments();
    }
}
