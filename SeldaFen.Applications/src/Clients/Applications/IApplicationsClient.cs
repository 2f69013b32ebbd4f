/*
 * Write side of the application catalogue, on top of the read contract. Only creation returns
 * data: a typed NewApplicationResponse inside the creation response.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.Applications;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Applications.Clients.Applications
{
    public interface IApplicationsClient : IApplicationsReadOnlyClient
    {
        Task<IHttpCreationResponse<NewApplicationResponse>> CreateApplication(NewApplication newApplication);
        Task UpdateApplication(Guid applicationId, ApplicationUpdate applicationUpdate);
        Task DeleteApplication(Guid applicationId);
    }
}
