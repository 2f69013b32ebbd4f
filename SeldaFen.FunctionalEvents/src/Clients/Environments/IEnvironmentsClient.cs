/*
 * Contract for listing, reading, creating, updating and deleting environments, addressed by Guid;
 * creation yields an IHttpCreationResponse instead of the created environment.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.FunctionalEvents.Environments;
using MideZa.Core.MicroServiceClients;
using Environment = SeldaFen.FunctionalEvents.Environments.Environment;

namespace SeldaFen.FunctionalEvents.Clients.Environments
{
    public interface IEnvironmentsClient
    {
        Task<Environment[]> GetAll();

        Task<Environment> GetById(Guid environmentId);

        Task<IHttpCreationResponse>CreateEnvironment(NewEnvironment newEnvironment);

        Task UpdateEnvironment(Guid environmentId, EnvironmentUpdate environmentUpdate);

        Task DeleteEnvironment(Guid environmentId);
    }
}
