/*
 * Wraps the read, create and delete endpoints of the functional events service behind one client.
 * Every method builds a relative path from the constants and private helpers and joins it to the
 * host read once from the settings. It passes that path, with an optional parameter dictionary, to
 * the shared microservice client and returns that client's task. The older endpoints take the time
 * range as a path segment and return plain arrays. The v2 endpoints take sort, paging and optional
 * date bounds as parameters and return a ResultSet. Guid and enum values go into paths through
 * string interpolation, so enum member names become URL segments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using SeldaFen.FunctionalEvents.FunctionalEvents;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;

namespace SeldaFen.FunctionalEvents.Clients.FunctionalEvents
{
    public sealed class FunctionalEventClient : IFunctionalEventClient
    {
        /// <summary>
        /// Base path of the older endpoints, also used for create, for delete by test run and for
        /// bulk deletion.
        /// </summary>
        private const string Url = "/api/functionalEvents";
        /// <summary>
        /// Base path of the paged endpoints that return a ResultSet.
        /// </summary>
        private const string UrlV2 = "/api/v2/functionalEvents";
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public FunctionalEventClient(IMicroServiceClient microServiceClient, IFunctionalEventsClientSettings settings)
        {
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));

            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            _baseUrl = settings.Host;
        }

        public Task<FunctionalEvent[]> GetAllFunctionalEvents()
        {
            return _microServiceClient.Get<FunctionalEvent[]>(_baseUrl.Append(Url));
        }

        public Task<FunctionalEvent> GetFunctionalEventById(Guid eventId)
        {
            // An empty id throws synchronously, before any request, because the method hands back
            // the client's task directly.
            if (eventId == Guid.Empty)
            {
                throw new ArgumentException(nameof(eventId));
            }

            return _microServiceClient.Get<FunctionalEvent>(_baseUrl.Append(GetFunctionalEventUrlById(eventId)));
        }

        /// <summary>
        /// The time range goes into the path by name, so TimeRanges.LastHour requests
        /// /api/functionalEvents/LastHour; a value outside the enum would appear as its number.
        /// </summary>
        public Task<FunctionalEvent[]> GetAllFunctionalEvents(TimeRanges timeRange)
        {
            return _microServiceClient.Get<FunctionalEvent[]>(_baseUrl.Append(GetFunctionalEventUrlByTimeRange(timeRange)));
        }

        public Task<FunctionalEvent[]> GetAllFunctionalEvents(TimeRanges timeRange, DateTime to)
        {
            // The upper bound travels as a parameter while the range stays in the path; how the
            // DateTime is encoded is up to the microservice client.
            var parameters = new Dictionary<string, object>
            {
                {"to", to}
            };
            return _microServiceClient.Get<FunctionalEvent[]>(_baseUrl.Append(GetFunctionalEventUrlByTimeRange(timeRange)), parameters);
        }

        public Task<ResultSet<FunctionalEvent>> GetAllFunctionalEvents(TimeRanges timeRange, DateTime to,
            FunctionalEventSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount)
        {
            // Same range-in-path scheme as the v1 overloads, but against the v2 path. The sort
            // key, direction, page size, offset and total-count flag are all passed as parameters.
            var parameters = new Dictionary<string, object>
            {
                {"to", to},
                {"orderBy", orderBy},
                {"direction", direction},
                {"count", count},
                {"offset", offset},
                {"includeTotalCount", includeTotalCount}
            };
            return _microServiceClient.Get<ResultSet<FunctionalEvent>>(_baseUrl.Append(GetFunctionalEventUrlV2ByTimeRange(timeRange)), parameters);
        }

        public Task<ResultSet<FunctionalEvent>> GetFunctionalEventsFromTo
            (
                DateTime? from, 
                DateTime? to, 
                FunctionalEventSortKey orderBy, 
                SortOrder direction, 
                int count,
                int offset = 0,
                bool includeTotalCount = false
            )
        {
            // The five sort and paging entries are always sent. Count has no default, while offset
            // and the total-count flag default to zero and false.
            var parameters = new Dictionary<string, object>
            {
                {"orderBy", orderBy},
                {"direction", direction},
                {"count", count},
                {"offset", offset},
                {"includeTotalCount", includeTotalCount}
            };
            // Each bound is added only when it has a value, so with both from and to null the
            // request carries only the sort and paging entries.
            if(from != null)
                parameters.Add("from", from);
            if(to != null)
                parameters.Add("to", to);

            return _microServiceClient.Get<ResultSet<FunctionalEvent>>(_baseUrl.Append(UrlV2), parameters);
        }

        public Task<ResultSet<FunctionalEvent>> GetFunctionalEventsFromToByEnvironment
        (
            Guid environmentId,
            DateTime? from, 
            DateTime? to, 
            FunctionalEventSortKey orderBy, 
            SortOrder direction, 
            int count,
            int offset = 0,
            bool includeTotalCount = false
        )
        {
            var parameters = new Dictionary<string, object>
            {
                {"orderBy", orderBy},
                {"direction", direction},
                {"count", count},
                {"offset", offset},
                {"includeTotalCount", includeTotalCount}
            };
            // Same optional-bound handling as GetFunctionalEventsFromTo, but the environment Guid
            // in the path scopes the query.
            if(from != null)
                parameters.Add("from", from);
            if(to != null)
                parameters.Add("to", to);

            return _microServiceClient.Get<ResultSet<FunctionalEvent>>(_baseUrl.Append($"/api/v2/environments/{environmentId}/functionalEvents"), parameters);
        }

        public Task<ResultSet<FunctionalEvent>> GetFunctionalEventsByTestRun
        (
            Guid testRunId, 
            FunctionalEventSortKey orderBy, 
            SortOrder direction, 
            int count,
            int offset = 0,
            bool includeTotalCount = false
        )
        {
            var parameters = new Dictionary<string, object>
            {
                {"orderBy", orderBy},
                {"direction", direction},
                {"count", count},
                {"offset", offset},
                {"includeTotalCount", includeTotalCount}
            };
            // The test run Guid goes straight into the v2 path, together with the same fixed sort
            // and paging entries.
            return _microServiceClient.Get<ResultSet<FunctionalEvent>>(_baseUrl.Append($"/api/v2/testRuns/{testRunId}/functionalEvents"), parameters);
        }

        public async Task DeleteByTestRun(Guid testRunId)
        {
            // Awaited with ConfigureAwait(false), so the continuation does not resume on the
            // caller's synchronization context, and failures surface through the returned task.
            await _microServiceClient.Delete(_baseUrl.Append($"{Url}/testRuns/{testRunId}")).ConfigureAwait(false);
        }

        public Task<FunctionalEvent[]> GetFunctionalEventsByAppExecution(Guid appExecutionId)
        {
            if (appExecutionId == Guid.Empty)
            {
                throw new ArgumentException(nameof(appExecutionId));
            }

            // Events of one application execution live under /api/appexecutions/{id}/events rather
            // than under the functional events base path.
            var url = GetFunctionalEventsByAppExecutionUrl(appExecutionId);
            return _microServiceClient.Get<FunctionalEvent[]>(_baseUrl.Append(url));
        }

        public Task<FunctionalEvent[]> GetFunctionalEventsByAppExecution(Guid appExecutionId, FunctionalEventTypes[] eventTypes)
        {
            if (appExecutionId == Guid.Empty)
            {
                throw new ArgumentException(nameof(appExecutionId));
            }

            // A null or empty type filter throws instead of being sent; the overload without types
            // covers the unfiltered case.
            if (eventTypes == null || eventTypes.Length == 0)
            {
                throw new ArgumentException("Cannot be null or empty", nameof(eventTypes));
            }

            var url = GetFunctionalEventsByAppExecutionUrl(appExecutionId);
            // The whole array is passed as a single parameter value under eventTypes; how it is
            // written into the request is up to the microservice client.
            var parameters = new Dictionary<string, object>
            {
                ["eventTypes"] = eventTypes
            };
            return _microServiceClient.Get<FunctionalEvent[]>(_baseUrl.Append(url), parameters);
        }


        public Task<FunctionalEvent[]> GetFunctionalEventsByEnvironmentAndApplication(Guid environmentId, Guid applicationId, TimeRanges timeRange)
        {
            // Both Guids must be set. The environment is checked first, so when both are empty the
            // exception names environmentId.
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }
            if (applicationId == Guid.Empty)
            {
                throw new ArgumentException(nameof(applicationId));
            }

            // Builds, for example,
            // /api/environments/{environmentId}/applications/{applicationId}/events/Last15Minutes
            // for TimeRanges.Last15Minutes.
            var url = GetFunctionalEventsByEnvironmentAndApplicationUrl(environmentId, applicationId, timeRange);
            return _microServiceClient.Get<FunctionalEvent[]>(_baseUrl.Append(url));
        }

        public Task<FunctionalEvent[]> GetFunctionalEventsByEnvironment(Guid environmentId, TimeRanges timeRange)
        {
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            var url = GetFunctionalEventsByEnvironmentUrl(environmentId, timeRange);
            return _microServiceClient.Get<FunctionalEvent[]>(_baseUrl.Append(url));
        }

        public Task<FunctionalEvent[]> GetGlobalFunctionalEvents()
        {
            // The literal path equals Url plus /global, the same prefix that
            // GetGlobalFunctionalEventUrlByTimeRange extends with the range.
            return _microServiceClient.Get<FunctionalEvent[]>(_baseUrl.Append("/api/functionalEvents/global"));
        }

        public Task<FunctionalEvent[]> GetGlobalFunctionalEvents(TimeRanges timeRange)
        {
            return _microServiceClient.Get<FunctionalEvent[]>(_baseUrl.Append(GetGlobalFunctionalEventUrlByTimeRange(timeRange)));
        }

        public Task<FunctionalEvent[]> GetGlobalFunctionalEvents(TimeRanges timeRange, DateTime to)
        {
            // Global events with the range in the path and the upper bound as the to parameter,
            // mirroring GetAllFunctionalEvents(timeRange, to).
            var parameters = new Dictionary<string, object>
            {
                {"to", to}
            };
            return _microServiceClient.Get<FunctionalEvent[]>(_baseUrl.Append(GetGlobalFunctionalEventUrlByTimeRange(timeRange)), parameters);
        }

        public Task<IHttpCreationResponse<NewFunctionalEventResponse>> CreateFunctionalEvent(NewFunctionalEvent newFunctionalEvent)
        {
            if (newFunctionalEvent == null)
            {
                throw new ArgumentNullException(nameof(newFunctionalEvent));
            }

            // Posts the new event to the base path and reads the reply as a
            // NewFunctionalEventResponse inside the creation response; a null event throws before
            // any request.
            return _microServiceClient.Create<NewFunctionalEvent, NewFunctionalEventResponse>(_baseUrl.Append(Url), newFunctionalEvent);
        }

        public Task<FunctionalEvent> GetLastFunctionalEventByType(FunctionalEventTypes functionalEventType, IDictionary<FunctionalEventPropertyTypes, string> searchFilter)
        {
            // Filter keys become enum member names, so FunctionalEventPropertyTypes.AccountName is
            // sent as AccountName with its string value. A null filter yields an empty map, so the
            // lookup is sent with no filter entries. The source dictionary has unique keys, and
            // distinct enum values give distinct names, so ToDictionary does not meet a duplicate.
            var stringSearchFilter = searchFilter == null ?
                new Dictionary<string, object>() :
                searchFilter.ToDictionary(pair => pair.Key.ToString(), pair => (object)pair.Value);
            var url = GetLastFunctionalEventByTypeUrl(functionalEventType);
            return _microServiceClient.Get<FunctionalEvent>(_baseUrl.Append(url), stringSearchFilter);
        }

        public Task<FunctionalEvent> GetLastFunctionalEventByType(FunctionalEventTypes functionalEventType, IDictionary<FunctionalEventPropertyTypes, string> searchFilter, Guid environmentId)
        {
            var stringSearchFilter = searchFilter == null ?
                new Dictionary<string, object>() :
                searchFilter.ToDictionary(pair => pair.Key.ToString(), pair => (object)pair.Value);
            // Same filter conversion as the overload above, but the path is scoped to the
            // environment, as in /api/environments/{environmentId}/events/last/LoginFailure for
            // FunctionalEventTypes.LoginFailure.
            var url = GetLastFunctionalEventByTypeAndEnvironmentUrl(environmentId, functionalEventType);
            return _microServiceClient.Get<FunctionalEvent>(_baseUrl.Append(url), stringSearchFilter);
        }

        public Task DeleteOldFunctionalEvents(DateTime dateLimit, int maxToDelete = 50000)
        {
            // Unlike the reads, the parameters are appended onto the URI itself by the Append
            // extension, since Delete here takes just the URI. maxToDelete is 50000 when the
            // caller omits it.
            var parameters = new Dictionary<string, object>
            {
                { "dateLimit", dateLimit },
                { "maxToDelete", maxToDelete }
            };
            return _microServiceClient.Delete(_baseUrl.Append(Url).Append(parameters));
        }

        private static string GetFunctionalEventUrlById(Guid eventId)
        {
            // Yields Url/{eventId}, with the Guid in its default hyphenated form.
            return $"{Url}/{eventId}";
        }

        private static string GetGlobalFunctionalEventUrlByTimeRange(TimeRanges timeRange)
        {
            return $"{Url}/global/{timeRange}";
        }

        private static string GetFunctionalEventUrlByTimeRange(TimeRanges timeRange)
        {
            return $"{Url}/{timeRange}";
        }

        private static string GetLastFunctionalEventByTypeUrl(FunctionalEventTypes functionalEventType)
        {
            // The enum name becomes the last segment, as in Url/last/ScriptEvent for
            // FunctionalEventTypes.ScriptEvent.
            return $"{Url}/last/{functionalEventType}";
        }

        private static string GetLastFunctionalEventByTypeAndEnvironmentUrl(Guid environmentId, FunctionalEventTypes functionalEventType)
        {
            return $"/api/environments/{environmentId}/events/last/{functionalEventType}";
        }

        private static string GetFunctionalEventUrlV2ByTimeRange(TimeRanges timeRange)
        {
            // The v2 counterpart of GetFunctionalEventUrlByTimeRange, as in
            // /api/v2/functionalEvents/Last30Minutes.
            return $"{UrlV2}/{timeRange}";
        }

        private static string GetFunctionalEventsByAppExecutionUrl(Guid appExecutionId)
        {
            return $"/api/appexecutions/{appExecutionId}/events";
        }

        private static string GetFunctionalEventsByEnvironmentUrl(Guid environmentId, TimeRanges timeRange)
        {
            // Environment-scoped range path, as in
            // /api/environments/{environmentId}/events/LastHour.
            return $"/api/environments/{environmentId}/events/{timeRange}";
        }

        private static string GetFunctionalEventsByEnvironmentAndApplicationUrl(Guid environmentId, Guid applicationId, TimeRanges timeRange)
        {
            return $"/api/environments/{environmentId}/applications/{applicationId}/events/{timeRange}";
        }
    }
}
