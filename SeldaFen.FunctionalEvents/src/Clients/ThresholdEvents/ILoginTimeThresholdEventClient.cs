/*
 * Declares an asynchronous client call that submits a new login time threshold event and returns
 * the creation response for the resulting functional event.
 */
using System.Threading.Tasks;
using SeldaFen.FunctionalEvents.FunctionalEvents;
using SeldaFen.FunctionalEvents.ThresholdEvents;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.FunctionalEvents.Clients.ThresholdEvents
{
    public interface ILoginTimeThresholdEventClient
    {
        Task<IHttpCreationResponse<NewFunctionalEventResponse>> CreateLoginTimeThresholdEvent(NewLoginTimeThresholdEvent newLoginTimeThresholdEvent);
    }
}
