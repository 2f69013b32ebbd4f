/*
 * Extends the credentials read contract with create, update and delete, each addressed by
 * environment, account and application ids. Creation returns the plain creation response rather
 * than a typed body.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.ApplicationCredentials;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Applications.Clients.ApplicationCredentials
{
    public interface IApplicationCredentialsClient : IApplicationCredentialsReadOnlyClient
    {
        Task<IHttpCreationResponse> CreateCredentials(Guid environmentId, Guid accountId, Guid applicationId, NewCredentials newCredentials);
        Task UpdateCredentials(Guid environmentId, Guid accountId, Guid applicationId, CredentialsUpdate credentialsUpdate);
        Task DeleteCredentials(Guid environmentId, Guid accountId, Guid applicationId);
    }
}
