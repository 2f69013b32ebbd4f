/*
 * Declares asynchronous client calls for the events under one app execution, each keyed by the
 * execution's Guid. A single event is chosen by an AppExecutionEvents value rather than a Guid,
 * and adding an event returns an IHttpCreationResponse.
 */
using SeldaFen.SessionRequests.Dtos.AppExecutions.Events;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionRequests.Clients.AppExecutions.Events
{
    public interface IAppExecutionEventsService
    {
        Task<AppExecutionEvent[]> GetAppExecutionEventsByAppExecution(Guid appExecutionId, AppExecutionEvents[] eventTypes);

        Task<IHttpCreationResponse> AddAppExecutionEvent(Guid appExecutionId, NewAppExecutionEvent newAppExecutionEvent);

        Task<AppExecutionEvent> GetAppExecutionEventById(Guid appExecutionId, AppExecutionEvents eventId);
    }
}
