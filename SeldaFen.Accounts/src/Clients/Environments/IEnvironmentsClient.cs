/*
 * Environment client that adds deletion to the read-only environment listing.
 */
using System;
using System.Threading.Tasks;

namespace SeldaFen.Accounts.Clients.Environments
{
    public interface IEnvironmentsClient : IEnvironmentsReadOnlyClient
    {
        Task DeleteEnvironment(Guid environmentId);
    }
}
