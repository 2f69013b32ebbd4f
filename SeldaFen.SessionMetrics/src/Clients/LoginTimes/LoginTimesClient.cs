using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SeldaFen.SessionMetrics.LoginTimes;
using MideZa.Core.Constants.Time;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;

namespace SeldaFen.SessionMetrics.Clients.LoginTimes
{
    /// <summary>
    /// Client for the login time endpoints. Session paths sit under api/sessionMetrics/sessions,
    /// the filtered collection under api/sessionMetrics/loginTimes, and the paged environment query
    /// under api/v2.
    /// </summary>
    public sealed class LoginTimesClient : ILoginTimesClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        /// <summary>
        /// Creates a new instance of <see cref="LoginTimesClient"/> based on the provided client and settings.
        /// </summary>
        /// <param name="microServiceClient">The client to use to call the service</param>
        /// <param name="settings">SeldaFen.SessionMetrics settings</param>
        /// <exception cref="ArgumentNullException"></exception>
        public LoginTimesClient(IMicroServiceClient microServiceClient, ISessionMetricsClientSettings settings)
        {
            // settings is checked before microServiceClient, so when both are null the exception
            // names settings.
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            // Host is read once here, so later changes to settings do not move an existing client.
            _baseUrl = settings.Host;
        }

        /// <summary>
        /// Query call for the loginTimes.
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
        public Task<ResultSet<LoginTime>> GetLoginTimesByEnvironment(Guid environmentId, DateTime? from, DateTime? to, LoginTimeSortKey orderBy, SortOrder direction, int count, int offset,
            bool includeTotalCount)
        {
            // Always carries orderBy, direction, count, offset and includeTotalCount. from and to
            // are added only when set.
            var queryParams = CreateQueryParams(from, to, orderBy, direction, count, offset, includeTotalCount);
            var url = _baseUrl.Append($"/api/v2/sessionMetrics/environments/{environmentId}/loginTimes");
            // count and offset are sent as given, with no range check before the request.
            return _microServiceClient.Get<ResultSet<LoginTime>>(url, new ReadOnlyDictionary<string, object>(queryParams));
        }

        /// <summary>
        /// Targets the collection path without a session id.
        /// </summary>
        public async Task DeleteOldLoginTimes(DateTime dateLimit, int maxToDelete = 50000)
        {
            var query = new Dictionary<string, object>
            {
                { "dateLimit", dateLimit },
                { "maxToDelete", maxToDelete }
            };


            // Delete is called with a Uri alone, so dateLimit and maxToDelete are appended to the
            // URL.
            await _microServiceClient.Delete(_baseUrl.Append(GetUrl()).Append(query));
        }

        /// <summary>
        /// Fetches the loginTime for a specific session
        /// </summary>
        /// <param name="sessionId">Id of the session</param>
        /// <param name="loginStepId">id of the loginStep</param>
        /// <returns> The loginTime, null if not found</returns>
        /// <exception cref="ArgumentException">Is thrown if arguments are invalid.</exception>
        public async Task<LoginTime> GetLoginTime(Guid sessionId, string loginStepId)
        {
            // Both argument checks run before any URL is built.
            if (sessionId == Guid.Empty) throw new ArgumentException("Parameter cannot be empty", nameof(sessionId));
            // loginStepId becomes a path segment, so null, empty and whitespace-only ids are
            // refused.
            if (string.IsNullOrWhiteSpace(loginStepId)) throw new ArgumentException("Value cannot be null or whitespace.", nameof(loginStepId));

            // For example "api/sessionMetrics/sessions/{sessionId}/loginTimes/{loginStepId}". The
            // step id is appended as given.
            var urlPath = $"{GetUrl(sessionId)}/{loginStepId}";
            return await _microServiceClient.Get<LoginTime>(_baseUrl.Append(urlPath));
        }

        /// <summary>
        /// Fetches all loginTimes for a specific session.
        /// </summary>
        /// <param name="sessionId">Id of the session</param>
        /// <returns>Array of loginTimes</returns>
        /// <exception cref="ArgumentException">Is thrown if arguments are invalid.</exception>
        public async Task<LoginTime[]> GetLoginTimesBySession(Guid sessionId)
        {
            if (sessionId == Guid.Empty) throw new ArgumentException("Parameter cannot be empty", nameof(sessionId));

            // Uses the same session path as AddLoginTimes, so reading and adding share one URL.
            var urlPath = GetUrl(sessionId);
            return await _microServiceClient.Get<LoginTime[]>(_baseUrl.Append(urlPath));
        }

        /// <summary>
        /// Fetches the login times, filtered by the LoginTimeQuery. If no query is provided, all login times are fetched.
        /// </summary>
        /// <param name="loginTimeQuery">Login time Query. Null if no filter is required</param>
        /// <returns>array of login times that match the query</returns>
        public async Task<LoginTime[]> GetLoginTimes(LoginTimeQuery loginTimeQuery)
        {
            // This overload has no null default; only ILoginTimesClient declares one. Callers
            // typed as LoginTimesClient must pass the query explicitly.
            var urlPath = GetUrl();

            var queryParams = GetQueryParams(loginTimeQuery);

            // An empty filter selects the Get overload without a query dictionary.
            return queryParams.Any()
                ? await _microServiceClient.Get<LoginTime[]>(_baseUrl.Append(urlPath), queryParams)
                : await _microServiceClient.Get<LoginTime[]>(_baseUrl.Append(urlPath));
        }

        /// <summary>
        /// Fetches the login times, filtered by the LoginTimeQuery and TimeRange. If no query is provided, all login times are fetched.
        /// </summary>
        /// <param name="timeRange">The timeRange to filter by. Acceptable values are: hour, day, week</param>
        /// <param name="loginTimeQuery">Login time Query. Null if no filter is required</param>
        /// <returns>array of login times that match the query and range</returns>
        public async Task<LoginTime[]> GetLoginTimes(TimeRanges timeRange, LoginTimeQuery loginTimeQuery)
        {
            // The TimeRanges member name becomes the last path segment. The documented values are
            // hour, day and week.
            var urlPath = $"{GetUrl()}/{timeRange}";

            var queryParams = GetQueryParams(loginTimeQuery);


            return queryParams.Any()
                ? await _microServiceClient.Get<LoginTime[]>(_baseUrl.Append(urlPath), queryParams)
                : await _microServiceClient.Get<LoginTime[]>(_baseUrl.Append(urlPath));
        }

        /// <summary>
        /// Fetches the login times, filtered by the LoginTimeQuery and TimeRange, with a specific end time. If no query is provided, all login times are fetched.
        /// 
        /// </summary>
        /// <param name="timeRange">The timeRange to filter by. Acceptable values are: hour, day, week</param>
        /// <param name="to">The end of the range</param>
        /// <param name="loginTimeQuery">Login time Query. Null if no filter is required</param>
        /// <returns>array of login times that match the query and range</returns>
        public async Task<LoginTime[]> GetLoginTimes(TimeRanges timeRange, DateTime to, LoginTimeQuery loginTimeQuery)
        {
            var urlPath = $"{GetUrl()}/{timeRange}";

            // A to value is always added, so the query is never empty.
            var queryParams = GetQueryParams(loginTimeQuery, to);

            // Because the query always holds "to", no Any() branch is needed here.
            return await _microServiceClient.Get<LoginTime[]>(_baseUrl.Append(urlPath), queryParams);
        }

        /// <summary>
        /// Adds loginTimes to a session
        /// </summary>
        /// <param name="sessionId">Id of the session</param>
        /// <param name="newLoginTimes">Array of LoginTimes that need to be attached to the session</param>
        /// <returns>Task that completes when done</returns>
        /// <exception cref="ArgumentNullException">Is thrown when the newLoginTimes are null</exception>
        /// <exception cref="ArgumentException">Is thrown if arguments are invalid.</exception>
        public async Task<IHttpCreationResponse> AddLoginTimes(Guid sessionId, NewLoginTime[] newLoginTimes)
        {
            if (sessionId == Guid.Empty) throw new ArgumentException("Parameter cannot be empty", nameof(sessionId));
            // The null check must come before Any(), because Enumerable.Any throws
            // ArgumentNullException on a null source.
            if (newLoginTimes == null) throw new ArgumentNullException(nameof(newLoginTimes));
            // An empty batch is refused, so the create call always carries at least one item.
            if (!newLoginTimes.Any()) throw new ArgumentException("Array cannot be empty", nameof(newLoginTimes));


            var urlPath = GetUrl(sessionId);
            // Posts the whole array in one create call to the session's loginTimes path.
            return await _microServiceClient.Create(_baseUrl.Append(urlPath), newLoginTimes);
        }




        /// <summary>
        /// Collects only the filters that are present. With a null query and a null to, the result
        /// is empty.
        /// </summary>
        private static IReadOnlyDictionary<string, object> GetQueryParams(LoginTimeQuery loginTimeQuery, DateTime? to = null)
        {
            var queryParams = new Dictionary<string, object>();
            // A null loginTimeQuery adds no filter keys.
            if (loginTimeQuery != null)
            {
                if (loginTimeQuery.EnvironmentId != null)
                {
                    queryParams.Add("environmentId", loginTimeQuery.EnvironmentId);
                }
            }

            // The ?. lets this check run without the outer null test above. LoginStepIds goes in
            // as one value under a single key.
            if (loginTimeQuery?.LoginStepIds != null)
            {
                queryParams.Add("loginStepIds", loginTimeQuery.LoginStepIds);
            }

            // Only the ranged overload with an end time passes to.
            if (to != null)
            {
                queryParams.Add("to", to);
            }

            return queryParams;
        }

        /// <summary>
        /// The five paging and sort keys are always present. from and to are added only when they
        /// hold a value, so an open bound is left out rather than sent empty.
        /// </summary>
        private static Dictionary<string, object> CreateQueryParams(DateTime? from, DateTime? to, LoginTimeSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount)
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
                queryParams.Add("from", from);
            }

            if (to.HasValue)
            {
                queryParams.Add("to", to);
            }

            return queryParams;
        }

        /// <summary>
        /// Per-session path, used for reading one or all login times and for adding them.
        /// </summary>
        private static string GetUrl(Guid sessionId)
        {
            return $"api/sessionMetrics/sessions/{sessionId}/loginTimes";
        }

        /// <summary>
        /// Collection path without a session, used by the filtered reads and by
        /// DeleteOldLoginTimes.
        /// </summary>
        private static string GetUrl()
        {
            return "api/sessionMetrics/loginTimes";
        }
    }
}
