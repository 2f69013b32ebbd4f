using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SeldaFen.SessionMetrics.Latencies;
using MideZa.Core.Constants.Time;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;

namespace SeldaFen.SessionMetrics.Clients.Latencies
{
    /// <summary>
    /// Client for the latency endpoints. Collection, single-item and per-session paths sit under
    /// api/sessionMetrics, and the paged environment query sits under api/v2.
    /// </summary>
    public sealed class LatencyClient : ILatencyClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        /// <summary>
        /// Creates a new instance of <see cref="LatencyClient"/> based on the provided client and settings.
        /// </summary>
        /// <param name="microServiceClient">The client to use to call the service</param>
        /// <param name="settings">SeldaFen.SessionMetrics settings</param>
        /// <exception cref="ArgumentNullException"></exception>
        public LatencyClient(IMicroServiceClient microServiceClient, ISessionMetricsClientSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            // Host is read once here, so later changes to settings do not move an existing client.
            _baseUrl = settings.Host;
        }

        /// <summary>
        /// Query call for the latencies.
        /// The results are paginated and can be sorted.
        /// </summary>
        /// <param name="environmentId">The id of the environment to work in.</param>
        /// <param name="from">Start of interval</param>
        /// <param name="to">End of interval</param>
        /// <param name="orderBy"> Fields to sort by  </param>
        /// <param name="direction">Direction to sort the fields</param>
        /// <param name="count">Limit the amount of results per page. Min is 1, max is 1000. Default is 50</param>
        /// <param name="offset">How many results must be skipped before taking <see cref="count"/></param>
        /// <param name="includeTotalCount"> if the TotalCount of results must be returned. Default is false.</param>
        /// <returns>A task with a result of <see cref="ResultSet{T}"/>. Null if not found</returns>
        public Task<ResultSet<Latency>> GetLatenciesByEnvironment(Guid environmentId, DateTime? from, DateTime? to, LatencySortKey orderBy, SortOrder direction, int count, int offset,
            bool includeTotalCount)
        {
            // Always carries orderBy, direction, count, offset and includeTotalCount. from and to
            // are added only when set.
            var queryParams = CreateQueryParams(from, to, orderBy, direction, count, offset, includeTotalCount);
            var url = _baseUrl.Append($"/api/v2/sessionMetrics/environments/{environmentId}/latency");
            // count and offset are sent as given, with no range check before the request.
            return _microServiceClient.Get<ResultSet<Latency>>(url, new ReadOnlyDictionary<string, object>(queryParams));
        }

        /// <summary>
        /// Targets the collection path without a range, so the request goes to
        /// "api/sessionMetrics/latency/" with the two limits added to the URL.
        /// </summary>
        public async Task DeleteOldLatencies(DateTime dateLimit, int maxToDelete = 50000)
        {
            var query = new Dictionary<string, object>
            {
                { "dateLimit", dateLimit },
                { "maxToDelete", maxToDelete }
            };


            // Delete is called with a Uri alone, so dateLimit and maxToDelete are appended to the
            // URL rather than passed as a parameter dictionary.
            await _microServiceClient.Delete(_baseUrl.Append(GetCollectionUrl()).Append(query));
        }

        /// <summary>
        /// Fetches all latencies, filtered by the filters. If no filter is provided, all latencies are fetched
        /// </summary>
        /// <param name="queryParams">query parameters to filter on</param>
        /// <returns>Array of latencies</returns>
        public async Task<Latency[]> GetLatencies(LatencyQuery queryParams = null)
        {
            var url = GetCollectionUrl();
            var query = GetQueryParams(queryParams);

            // An empty filter selects the Get overload without a query dictionary, so unfiltered
            // calls go through the plain overload.
            return query.Any()
                ? await _microServiceClient.Get<Latency[]>(_baseUrl.Append(url), query)
                : await _microServiceClient.Get<Latency[]>(_baseUrl.Append(url));
        }

        /// <summary>
        /// Fetches all latencies from a time range, filtered by the filters. If no filter is provided, all latencies are fetched
        /// </summary>
        /// <param name="timeRange">The range where the latencies were added</param>
        /// <param name="queryParams">query parameters to filter on</param>
        /// <returns>Array of latencies</returns>
        public async Task<Latency[]> GetLatencies(TimeRanges timeRange, LatencyQuery queryParams = null)
        {
            // The TimeRanges member name becomes the last path segment of the collection URL.
            var url = GetCollectionUrl(timeRange);
            var query = GetQueryParams(queryParams);

            return query.Any()
                ? await _microServiceClient.Get<Latency[]>(_baseUrl.Append(url), query)
                : await _microServiceClient.Get<Latency[]>(_baseUrl.Append(url));
        }



        /// <summary>
        /// Fetches all latencies from a time range that ends at a certain end time, filtered by the filters. If no filter is provided, all latencies are fetched
        /// </summary>
        /// <param name="timeRange">The range where the latencies were added</param>
        /// <param name="to">The end of the range</param>
        /// <param name="queryParams">query parameters to filter on</param>
        /// <returns>Array of latencies</returns>
        public async Task<Latency[]> GetLatencies(TimeRanges timeRange, DateTime to, LatencyQuery queryParams = null)
        {
            // A to value is always added below, so the query is never empty.
            var url = GetCollectionUrl(timeRange);
            var query = GetQueryParams(queryParams, to);

            // Because the query always holds "to", no Any() branch is needed here.
            return await _microServiceClient.Get<Latency[]>(_baseUrl.Append(url), query);
        }

        /// <summary>
        /// Fetches the latencies for a specific session
        /// </summary>
        /// <param name="sessionId">The session id to search on</param>
        /// <returns>Array of latencies</returns>
        public async Task<Latency[]> GetLatenciesBySession(Guid sessionId)
        {
            // Guid.Empty is refused before the session path is built.
            if (sessionId == Guid.Empty) throw new ArgumentException(nameof(sessionId));

            var url = GetCollectionBySessionUrl(sessionId);

            return await _microServiceClient.Get<Latency[]>(_baseUrl.Append(url));
        }

        /// <summary>
        /// Fetches a specified latencies
        /// </summary>
        /// <param name="latencyId">The latency id to fetch</param>
        /// <returns>Specified latency</returns>
        public async Task<Latency> GetLatency(Guid latencyId)
        {
            if (latencyId == Guid.Empty) throw new ArgumentException(nameof(latencyId));
            // Built inline rather than through GetCollectionUrl. It has the same shape as the
            // ranged collection path, with a Guid in the last segment where that path has a
            // TimeRanges name.
            var url = $"api/sessionMetrics/latency/{latencyId}";

            return await _microServiceClient.Get<Latency>(_baseUrl.Append(url));
        }


        /// <summary>
        /// Adds a latency
        /// </summary>
        /// <param name="sessionId">The id of the session that the data is attached to</param>
        /// <param name="newLatency">The latency to add</param>
        /// <returns>The latency Id of the added latency</returns>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        public async Task<IHttpCreationResponse<NewLatencyResponse>> AddLatency(Guid sessionId, NewLatency newLatency)
        {
            // The session id is checked before the payload, and both checks run before any request
            // is made.
            if (sessionId == Guid.Empty) throw new ArgumentException(nameof(sessionId));
            if (newLatency == null) throw new ArgumentNullException(nameof(newLatency));

            var url = GetCollectionBySessionUrl(sessionId);

            // Posts newLatency to the session's latency collection. The creation response is typed
            // with NewLatencyResponse.
            return await _microServiceClient.Create<NewLatency, NewLatencyResponse>(_baseUrl.Append(url), newLatency);
        }

        /// <summary>
        /// The five paging and sort keys are always present. from and to are added only when they
        /// hold a value, so an open bound is left out rather than sent empty.
        /// </summary>
        private static Dictionary<string, object> CreateQueryParams(DateTime? from, DateTime? to, LatencySortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount)
        {
            var queryParams = new Dictionary<string, object>
            {
                { "orderBy", orderBy },
                { "direction", direction },
                { "count", count },
                { "offset", offset },
                { "includeTotalCount", includeTotalCount }
            };

            if (from.HasValue)
            {
                // Adds the nullable itself. Since HasValue is true, it boxes as a plain DateTime.
                queryParams.Add("from", from);
            }

            if (to.HasValue)
            {
                queryParams.Add("to", to);
            }

            return queryParams;
        }

        /// <summary>
        /// Collects only the filters that are present. The keys are distinct, so Dictionary.Add
        /// never meets a duplicate here.
        /// </summary>
        private static IReadOnlyDictionary<string, object> GetQueryParams(LatencyQuery latencyQuery, DateTime? to = null)
        {
            var queryParams = new Dictionary<string, object>();
            // A null latencyQuery adds no filter keys.
            if (latencyQuery != null)
            {
                if (latencyQuery.EnvironmentId != null)
                {
                    queryParams.Add("environmentId", latencyQuery.EnvironmentId);
                }
            }

            // The ?. lets this check run without the outer null test used above.
            if (latencyQuery?.LauncherName != null)
            {
                queryParams.Add("launcherName", latencyQuery.LauncherName);
            }

            // Only the ranged overload with an end time passes to, and when it is null no "to" key
            // is added.
            if (to != null)
            {
                queryParams.Add("to", to);
            }

            // May be empty, and callers test Any() to choose the Get overload.
            return queryParams;
        }

        /// <summary>
        /// A null TimeRanges? interpolates as an empty string. So with no range the path ends in a
        /// slash: "api/sessionMetrics/latency/".
        /// </summary>
        private static string GetCollectionUrl(TimeRanges? timeRange = null)
        {
            return $"api/sessionMetrics/latency/{timeRange}";
        }

        private static string GetCollectionBySessionUrl(Guid sessionId)
        {
            // For example "api/sessionMetrics/sessions/{sessionId}/latency". It is used both for
            // reading a session's latencies and for adding one.
            return $"api/sessionMetrics/sessions/{sessionId}/latency";
        }
    }
}
