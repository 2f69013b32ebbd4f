/*
 * Wraps one remote HTTP service for app executions: each public method builds a relative route
 * from the private route helpers, appends it to the host captured at construction and hands it to
 * the injected client's Get or Create. Two route families coexist. The "/api/..." routes return
 * plain arrays, reject a zero Guid, and may take a time-range path segment and an optional "to"
 * query value. The "/api/v2/..." routes return a ResultSet and always send the paging and sorting
 * query built by CreateQueryParams. The service keeps no state beyond the client and base address,
 * so calls need no set order.
 */
using SeldaFen.SessionRequests.Dtos.AppExecutions;
using MideZa.Core.Constants.Time;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using static MideZa.Core.Extensions.Uris.UriExtensions;

namespace SeldaFen.SessionRequests.Clients.AppExecutions
{
    public sealed class AppExecutionsService : IAppExecutionsService
    {
        private readonly IMicroServiceClient _microServiceClient;

        private readonly Uri _baseUrl;

        public AppExecutionsService(IMicroServiceClient microServiceClient, ISessionRequestsClientSettings settings)
        {
            // settings is checked before the client, so when both are null the error names
            // settings.
            if (settings == null) { throw new ArgumentNullException(nameof(settings)); }

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            // Host is read once here, and reassigning it on the settings object later does not
            // change the address this instance uses.
            _baseUrl = settings.Host;
        }

        public async Task<AppExecution> GetAppExecutionById(Guid appExecutionId)
        {
            // A zero Guid is refused before any route is built, so such a call never reaches the
            // client.
            if (appExecutionId == Guid.Empty) { throw new ArgumentException(nameof(appExecutionId)); }

            var url = GetSingleItemUrl(appExecutionId);

            return await _microServiceClient.Get<AppExecution>(_baseUrl.Append(url));
        }

        public async Task<AppExecution[]> GetAppExecutionsByEnvironment(Guid environmentId, TimeRanges timeRange, DateTime? to = null)
        {
            if (environmentId == Guid.Empty) { throw new ArgumentException(nameof(environmentId)); }

            // timeRange goes into the path through its string form, giving routes shaped like
            // /api/environments/{id}/appExecutions/{timeRange}.
            var url = GetByEnvironmentUri(environmentId, timeRange);

            // Without a "to" value the query dictionary is left out entirely rather than sent
            // empty.
            if (to.HasValue)
            {
                var query = new Dictionary<string, object> { { "to", to.Value } };

                return await _microServiceClient.Get<AppExecution[]>(_baseUrl.Append(url), query);
            }
            else
            {
                return await _microServiceClient.Get<AppExecution[]>(_baseUrl.Append(url));
            }
        }

        public async Task<AppExecution[]> GetAppExecutionsByTimeRange(TimeRanges timeRange, DateTime? to = null)
        {
            // The route has the same shape as the environment overload but no environment segment,
            // and no argument is checked here.
            var url = $"{GetAppExecutionsUrl()}/{timeRange}";

            if (to.HasValue)
            {
                var query = new Dictionary<string, object> { { "to", to.Value } };

                return await _microServiceClient.Get<AppExecution[]>(_baseUrl.Append(url), query);
            }
            else
            {
                return await _microServiceClient.Get<AppExecution[]>(_baseUrl.Append(url));
            }
        }

        public Task<ResultSet<AppExecution>> GetAllAppExecutions(DateTime? from, DateTime? to, AppExecutionSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount)
        {
            // All four paged overloads share this builder, so the v2 endpoints receive identical
            // paging and sorting parameters.
            var query = CreateQueryParams(from, to, orderBy, direction, count, offset, includeTotalCount);

            // The client's task is returned directly instead of awaited, so an exception thrown
            // synchronously by Get reaches the caller at call time rather than inside the task.
            return _microServiceClient.Get<ResultSet<AppExecution>>(_baseUrl.Append("/api/v2/appExecutions"), new ReadOnlyDictionary<string, object>(query));
        }

        public Task<ResultSet<AppExecution>> GetAppExecutionsByEnvironment(Guid environmentId, DateTime? from, DateTime? to, AppExecutionSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount)
        {
            var query = CreateQueryParams(from, to, orderBy, direction, count, offset, includeTotalCount);

            return _microServiceClient.Get<ResultSet<AppExecution>>(_baseUrl.Append($"/api/v2/environments/{environmentId}/appExecutions"), new ReadOnlyDictionary<string, object>(query));
        }

        public Task<ResultSet<AppExecution>> GetAppExecutionsBySessionRequest(Guid requestId, DateTime? from, DateTime? to, AppExecutionSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount)
        {
            var query = CreateQueryParams(from, to, orderBy, direction, count, offset, includeTotalCount);

            return _microServiceClient.Get<ResultSet<AppExecution>>(_baseUrl.Append($"/api/v2/sessionRequests/{requestId}/appExecutions"), new ReadOnlyDictionary<string, object>(query));
        }

        public Task<ResultSet<AppExecution>> GetAppExecutionsByTestRun(Guid testRunId, DateTime? from, DateTime? to, AppExecutionSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount)
        {
            var query = CreateQueryParams(from, to, orderBy, direction, count, offset, includeTotalCount);

            return _microServiceClient.Get<ResultSet<AppExecution>>(_baseUrl.Append($"/api/v2/testRuns/{testRunId}/appExecutions"), query);
        }

        public async Task<AppExecution[]> GetAppExecutionsBySession(Guid sessionId)
        {
            if (sessionId == Guid.Empty) { throw new ArgumentException(nameof(sessionId)); }

            // The session id fills the sessionRequests segment of the route.
            var url = GetCollectionUri(sessionId);

            return await _microServiceClient.Get<AppExecution[]>(_baseUrl.Append(url));
        }

        public async Task<AppExecution[]> GetAppExecutionsByTestRun(Guid testRunId)
        {
            if (testRunId == Guid.Empty) { throw new ArgumentException(nameof(testRunId)); }

            var url = GetCollectionUriByTestRun(testRunId);

            return await _microServiceClient.Get<AppExecution[]>(_baseUrl.Append(url));
        }

        public async Task<IHttpCreationResponse<NewAppExecutionResponse>> AddAppExecutionBySession(Guid sessionId, NewAppExecution newAppExecution)
        {
            if (sessionId == Guid.Empty) { throw new ArgumentException(nameof(sessionId)); }
            if (newAppExecution == null) { throw new ArgumentNullException(nameof(newAppExecution)); }

            // Posts to the same route that GetAppExecutionsBySession reads from.
            var url = GetCollectionUri(sessionId);

            return await _microServiceClient.Create<NewAppExecution, NewAppExecutionResponse>(_baseUrl.Append(url), newAppExecution);
        }

        /// <summary>
        /// The five sorting and paging keys are always present, while from and to are added only
        /// when they carry a value. For example, from null and to set yields six keys with no
        /// "from" entry at all.
        /// </summary>
        private static Dictionary<string, object> CreateQueryParams(DateTime? from, DateTime? to, AppExecutionSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount)
        {
            var query = new Dictionary<string, object>
            {
                { "orderBy", orderBy },
                { "direction", direction },
                { "count", count },
                { "offset", offset },
                { "includeTotalCount", includeTotalCount },
            };

            if (from.HasValue)
            {
                // Boxing a DateTime? that has a value stores the plain DateTime, so these entries
                // hold the same kind of value as the "to" entry in the non-paged overloads.
                query.Add("from", from);
            }

            if (to.HasValue)
            {
                query.Add("to", to);
            }

            return query;
        }

        private static string GetAppExecutionsUrl()
        {
            return "/api/appExecutions";
        }

        private static string GetSingleItemUrl(Guid appExecutionId)
        {
            return $"/api/appExecutions/{appExecutionId}";
        }

        private static string GetCollectionUri(Guid requestId)
        {
            return $"/api/sessionRequests/{requestId}/appExecutions";
        }

        private static string GetCollectionUriByTestRun(Guid testRunId)
        {
            return $"/api/testRuns/{testRunId}/appExecutions";
        }

        private static string GetByEnvironmentUri(Guid environmentId, TimeRanges timeRange)
        {
            return $"/api/environments/{environmentId}/appExecutions/{timeRange}";
        }
    }
}
