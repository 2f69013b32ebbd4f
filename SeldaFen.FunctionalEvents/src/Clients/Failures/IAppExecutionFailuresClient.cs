/*
 * Contract for posting one application execution failure and receiving the creation response
 * carrying a NewFunctionalEventResponse.
 */
using System.Threading.Tasks;
using SeldaFen.FunctionalEvents.Failures;
using SeldaFen.FunctionalEvents.FunctionalEvents;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.FunctionalEvents.Clients.Failures
{
    public interface IAppExecutionFailuresClient
    {
        Task<IHttpCreationResponse<NewFunctionalEventResponse>> CreateAppExecutionFailure(
            NewAppExecutionFailure newAppExecutionFailure);
    }
}
