/*
 * Adds and reads events recorded against a session request. Every path comes from GetCollectionUri
 * or GetSingleItemUri and is appended to the host captured from settings. Creation goes through
 * the client's Create and returns its creation response. Reads use Get, with either no parameters
 * or an eventTypes filter. The two overloads of GetSessionRequestEventsByRequest hit the same
 * collection path and differ only in that filter.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.SessionRequests.Dtos.Requests.Events;

namespace SeldaFen.SessionRequests.Clients.Requests.Events
{
    public sealed class SessionRequestEventsService : ISessionRequestEventsService
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public SessionRequestEventsService(IMicroServiceClient microServiceClient, ISessionRequestsClientSettings settings)
        {
            if (settings == null)
            {
                throw new System.ArgumentNullException(nameof(settings));
            }

            _microServiceClient = microServiceClient ?? throw new System.ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        public async Task<IHttpCreationResponse> AddSessionRequestEvent(Guid requestId, NewSessionRequestEvent newEvent)
        {
            // The id is checked before the event, so an empty id with a null event reports the id.
            if (requestId == System.Guid.Empty)
            {
                throw new System.ArgumentException("requestId");
            }

            if (newEvent == null)
            {
                throw new System.ArgumentNullException(nameof(newEvent));
            }

            var resource = GetCollectionUri(requestId);

            return await _microServiceClient.Create(
                _baseUrl.Append(resource), newEvent);
        }

        public async Task<SessionRequestEvent> GetSessionRequestEventById(Guid requestId, SessionRequestEvents eventId)
        {
            if (requestId == System.Guid.Empty)
            {
                throw new System.ArgumentException("requestId");
            }

            // For a defined member, interpolation writes the enum member's name, not its numeric
            // value, as the final path segment.
            var resource = GetSingleItemUri(requestId, eventId);

            return await _microServiceClient.Get<SessionRequestEvent>(_baseUrl.Append(resource), null);
        }

        public async Task<SessionRequestEvent[]> GetSessionRequestEventsByRequest(Guid requestId, SessionRequestEvents[] eventTypes)
        {
            if (requestId == System.Guid.Empty)
            {
                throw new System.ArgumentException("requestId");
            }

            // A null array and an empty array both throw ArgumentNullException, so a caller
            // wanting events without a type filter must use the overload that has no eventTypes.
            if (eventTypes == null || !eventTypes.Any())
            {
                throw new System.ArgumentNullException(nameof(eventTypes));
            }

            // The whole array goes under a single key, and turning it into query text is left to
            // the client.
            var parameters = new System.Collections.Generic.Dictionary<string, object>
            {
                ["eventTypes"] = eventTypes
            };

            var resource = GetCollectionUri(requestId);
                
            return await _microServiceClient.Get<SessionRequestEvent[]>(_baseUrl.Append(resource), parameters);
        }

        public async Task<SessionRequestEvent[]> GetSessionRequestEventsByRequest(Guid requestId)
        {
            if (requestId == System.Guid.Empty)
            {
                throw new System.ArgumentException("requestId");
            }

            var resource = GetCollectionUri(requestId);

            // Null parameters mean no eventTypes filter is sent for this request.
            return await _microServiceClient.Get<SessionRequestEvent[]>(_baseUrl.Append(resource), null);
        }

        private static string GetCollectionUri(Guid requestId)
        {
            return $"/api/sessionRequests/{requestId}/events";
        }

        private static string GetSingleItemUri(Guid requestId, SessionRequestEvents eventId)
        {
            return $"api/sessionRequests/{requestId}/events/{eventId}";
        }
    }
}
