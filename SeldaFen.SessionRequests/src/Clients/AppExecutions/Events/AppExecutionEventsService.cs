/*
 * Reads and writes events nested under one app execution. Each method checks its arguments, builds
 * a route under api/appExecutions/{id}/events, appends it to the host captured at construction and
 * passes it to the injected client. Reads use Get, with an optional event-type filter sent as a
 * query value, and writes use Create on the same collection route that the filtered read uses.
 */
using SeldaFen.SessionRequests.Dtos.AppExecutions.Events;
using MideZa.Core.MicroServiceClients;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using static MideZa.Core.Extensions.Uris.UriExtensions;

namespace SeldaFen.SessionRequests.Clients.AppExecutions.Events
{
    public sealed class AppExecutionEventsService : IAppExecutionEventsService
    {
        private readonly IMicroServiceClient _microServiceClient;

        private readonly Uri _baseUrl;

        public AppExecutionEventsService(IMicroServiceClient microServiceClient, ISessionRequestsClientSettings settings)
        {
            if (settings == null) { throw new ArgumentNullException(nameof(settings)); }

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        /// <summary>
        /// eventId is formatted into the last path segment, so an event is addressed by that value
        /// within its app execution.
        /// </summary>
        public async Task<AppExecutionEvent> GetAppExecutionEventById(Guid appExecutionId, AppExecutionEvents eventId)
        {
            if (appExecutionId == Guid.Empty) { throw new ArgumentException(nameof(appExecutionId)); }

            var url = GetSingleItemUrl(appExecutionId, eventId);

            return await _microServiceClient.Get<AppExecutionEvent>(_baseUrl.Append(url));
        }

        public async Task<AppExecutionEvent[]> GetAppExecutionEventsByAppExecution(Guid appExecutionId, AppExecutionEvents[] eventTypes)
        {
            if (appExecutionId == Guid.Empty) { throw new ArgumentException(nameof(appExecutionId)); }
            // Only null is rejected; an empty array passes through and is sent as the eventTypes
            // query value.
            if (eventTypes == null) { throw new ArgumentNullException(nameof(eventTypes)); }

            // The whole array is stored under one key, leaving its encoding in the query string to
            // the client.
            var query = new Dictionary<string, object> { ["eventTypes"] = eventTypes };

            var url = GetCollectionUrl(appExecutionId);

            return await _microServiceClient.Get<AppExecutionEvent[]>(_baseUrl.Append(url), query);
        }

        public async Task<IHttpCreationResponse> AddAppExecutionEvent(Guid appExecutionId, NewAppExecutionEvent newAppExecutionEvent)
        {
            if (appExecutionId == Guid.Empty) { throw new ArgumentException(nameof(appExecutionId)); }
            if (newAppExecutionEvent == null) { throw new ArgumentNullException(nameof(newAppExecutionEvent)); }

            var url = GetCollectionUrl(appExecutionId);

            // This is the Create overload without a response body type, so the caller gets only
            // the non-generic creation response.
            return await _microServiceClient.Create(_baseUrl.Append(url), newAppExecutionEvent);
        }

        private static string GetCollectionUrl(Guid appExecutionId)
        {
            return $"api/appExecutions/{appExecutionId}/events";
        }

        private static string GetSingleItemUrl(Guid appExecutionId, AppExecutionEvents eventId)
        {
            return $"api/appExecutions/{appExecutionId}/events/{eventId}";
        }
    }
}
