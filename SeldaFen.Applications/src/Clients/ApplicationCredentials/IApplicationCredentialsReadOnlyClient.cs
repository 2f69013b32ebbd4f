/*
 * Read side of credentials: all entries for an application, or the single entry for one
 * environment, account and application.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.ApplicationCredentials;

namespace SeldaFen.Applications.Clients.ApplicationCredentials
{
    public interface IApplicationCredentialsReadOnlyClient
    {
        Task<Credentials[]> GetAllCredentialsByApplication(Guid applicationId);
        Task<Credentials> GetCredentialsByKey(Guid environmentId, Guid accountId, Guid applicationId);
    }
}
