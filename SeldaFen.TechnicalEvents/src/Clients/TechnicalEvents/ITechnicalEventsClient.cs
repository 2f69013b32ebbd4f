/*
 * Adds the write operations to the read-only contract: creating an event, which answers with its
 * new identifier, and deleting events older than a cutoff.
 */
using SeldaFen.TechnicalEvents.TechnicalEvents;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

namespace SeldaFen.TechnicalEvents.Clients.TechnicalEvents
{
    public interface ITechnicalEventsClient : ITechnicalEventsReadOnlyClient
    {
        Task<IHttpCreationResponse<NewTechnicalEventResponse>> CreateTechnicalEvent(NewTechnicalEvent newTechnicalEvent);
        Task DeleteTechnicalEvents(DateTime olderThan);
    }
}
