/*
 * Declares session request event calls, each keyed by the request Guid. A single event is chosen
 * by a SessionRequestEvents value, and the list read has overloads with and without an array of
 * event types to match.
 */
using SeldaFen.SessionRequests.Dtos.Requests.Events;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionRequests.Clients.Requests.Events
{
    public interface ISessionRequestEventsService
    {
        Task<IHttpCreationResponse> AddSessionRequestEvent(Guid requestId, NewSessionRequestEvent newEvent);

        Task<SessionRequestEvent> GetSessionRequestEventById(Guid requestId, SessionRequestEvents eventId);

        Task<SessionRequestEvent[]> GetSessionRequestEventsByRequest(Guid requestId, SessionRequestEvents[] eventTypes);

        Task<SessionRequestEvent[]> GetSessionRequestEventsByRequest(Guid requestId);
    }
}
