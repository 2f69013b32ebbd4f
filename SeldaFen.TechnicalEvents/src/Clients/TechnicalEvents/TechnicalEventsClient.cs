/*
 * Wraps HTTP calls to the technical events service. Each method builds a path under
 * /api/technicalEvents, appends it to the host taken from the settings, and hands it, with any
 * query arguments, to the injected IMicroServiceClient. The client holds only those two fields and
 * never changes them, so its calls can run in any order.
 */
using SeldaFen.TechnicalEvents.TechnicalEvents;
using MideZa.Core.Constants.Time;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SeldaFen.TechnicalEvents.Clients.TechnicalEvents
{
    public sealed class TechnicalEventsClient : ITechnicalEventsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        /// <summary>
        /// Both arguments are required; Host is read once here, so later configuration changes do
        /// not reach an existing instance.
        /// </summary>
        public TechnicalEventsClient(IMicroServiceClient microServiceClient, ITechnicalEventsClientSettings settings)
        {
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            _baseUrl = settings.Host;
        }

        public async Task<TechnicalEvent[]> GetAllTechnicalEvents() =>
            await _microServiceClient.Get<TechnicalEvent[]>(_baseUrl.Append(GetCollectionUri()));

        /// <summary>
        /// The enum member name of timeRange becomes the last path segment, as in
        /// /api/technicalEvents/{name}.
        /// </summary>
        public async Task<TechnicalEvent[]> GetAllTechnicalEvents(TimeRanges timeRange) =>
            await _microServiceClient.Get<TechnicalEvent[]>(_baseUrl.Append($"{GetCollectionUri()}/{timeRange.ToString()}"));

        /// <summary>
        /// Same path as the overload above, plus "to" passed as a query argument whose formatting
        /// is left to the microservice client.
        /// </summary>
        public async Task<TechnicalEvent[]> GetAllTechnicalEvents(TimeRanges timeRange, DateTime to) =>
            await _microServiceClient.Get<TechnicalEvent[]>(
                _baseUrl.Append($"{GetCollectionUri()}/{timeRange.ToString()}"),
                new Dictionary<string, object> { { "to", to } });

        public async Task<TechnicalEvent> GetTechnicalEventById(Guid eventId)
        {
            // Guid.Empty is rejected before any request is sent.
            if (eventId == Guid.Empty) throw new ArgumentException(nameof(eventId));

            return await _microServiceClient.Get<TechnicalEvent>(_baseUrl.Append($"{GetCollectionUri()}/{eventId}"));
        }

        public Task<TechnicalEvent> GetLastTechnicalEventByType(TechnicalEventTypes technicalEventType) =>
            _microServiceClient.Get<TechnicalEvent>(_baseUrl.Append(GetLastTechnicalEventByTypeUrl(technicalEventType)));

        public Task<TechnicalEvent> GetLastTechnicalEventByType(
            TechnicalEventTypes technicalEventType, 
            IDictionary<TechnicalEventPropertyTypes, string> searchFilter)
        {
            if (searchFilter == null) throw new ArgumentNullException(nameof(searchFilter));

            // Each key becomes its enum name, so an EmailRecipient filter is sent under the key
            // "EmailRecipient"; an empty filter sends no extra arguments.
            var queryArgs =
                searchFilter.ToDictionary(pair => pair.Key.ToString(),
                    pair => (object) pair.Value);

            return _microServiceClient.Get<TechnicalEvent>(_baseUrl.Append(GetLastTechnicalEventByTypeUrl(technicalEventType)), queryArgs);
        }

        public async Task<IHttpCreationResponse<NewTechnicalEventResponse>> CreateTechnicalEvent(NewTechnicalEvent newTechnicalEvent)
        {
            if (newTechnicalEvent == null) throw new ArgumentNullException(nameof(newTechnicalEvent));
            return await _microServiceClient.Create<NewTechnicalEvent, NewTechnicalEventResponse>(_baseUrl.Append(GetCollectionUri()), newTechnicalEvent);
        }

        public async Task DeleteTechnicalEvents(DateTime olderThan)
        {
            // The round-trip "O" format puts the full timestamp, including fractional seconds and
            // any offset, into the path segment.
            await _microServiceClient.Delete(_baseUrl.Append($"{GetCollectionUri()}/{olderThan:O}"));
        }

        private static string GetCollectionUri() => "/api/technicalEvents";
        /// <summary>
        /// The type's enum name is embedded in the path, so EmailFailure gives
        /// /api/technicalEvents/last/EmailFailure.
        /// </summary>
        private static string GetLastTechnicalEventByTypeUrl(TechnicalEventTypes technicalEventType) => $"/api/technicalEvents/last/{technicalEventType}";
    }
}
