/*
 * Client for the session-request resource itself: creation under an environment, lookup by id or
 * account, keep-alive, bulk deletion of old entries and filtered queries. Each public method
 * validates its arguments, builds a path with one of the private URL helpers, appends it to the
 * host taken from settings at construction and calls the injected micro-service client. The query
 * methods share CreateQueryParams, which turns only the filled-in fields of a SessionRequestQuery
 * into named parameters. GetSessionRequests has two forms: a time-range form against the
 * unversioned path, and a paged, sorted form against the v2 path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MideZa.Core.Constants.Time;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;
using SeldaFen.SessionRequests.Dtos.Requests;

namespace SeldaFen.SessionRequests.Clients.Requests
{
    public sealed class SessionRequestsService : ISessionRequestsService
    {
        private readonly Uri _baseUrl;
        private readonly IMicroServiceClient _microServiceClient;

        public SessionRequestsService(IMicroServiceClient microServiceClient, ISessionRequestsClientSettings settings)
        {
            if (settings == null)
            {
                throw new System.ArgumentNullException(nameof(settings));
            }

            _microServiceClient = microServiceClient ?? throw new System.ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        /// <summary>
        /// No arguments are checked here. dateLimit and the maxToDelete cap, which is 50000 unless
        /// the caller gives another value, are forwarded as they are.
        /// </summary>
        public async Task DeleteOldSessionRequests(System.DateTime dateLimit, int maxToDelete = 50000)
        {
            var queryParams = new Dictionary<string, object>
            {
                { "dateLimit", dateLimit },
                { "maxToDelete", maxToDelete },
            };

            var resource = GetSessionRequestsUrl();
            // Delete takes only a Uri, so the two values reach the service solely through the
            // second Append, which receives the dictionary.
            await _microServiceClient.Delete(_baseUrl.Append(resource).Append(queryParams));
        }

        public async Task<SessionRequest> GetSessionRequestById(Guid requestId)
        {
            if (requestId == System.Guid.Empty)
            {
                throw new System.ArgumentException("requestId");
            }

            var resource = GetSingleSessionRequestUrl(requestId);
            return await _microServiceClient.Get<SessionRequest>(_baseUrl.Append(resource), null);
        }

        public async Task PutSessionRequestKeepAlive(Guid requestId)
        {
            if (requestId == System.Guid.Empty)
            {
                throw new System.ArgumentException("requestId");
            }

            var resource = GetSingleSessionRequestUrl(requestId) + "/keepalive";

            // A freshly constructed SessionRequestKeepAlive is sent as the body, and the id in the
            // path identifies the request.
            await _microServiceClient.Update(_baseUrl.Append(resource), new SessionRequestKeepAlive());
        }

        public async Task<SessionRequest[]> GetFailedSessionRequestsByAccount(Guid accountId)
        {
            if (accountId == System.Guid.Empty)
            {
                throw new System.ArgumentException("accountId");
            }

            var resource = GetFailedSessionRequestsByAccountsUrl(accountId);

            return await _microServiceClient.Get<SessionRequest[]>(_baseUrl.Append(resource), null);
        }

        public async Task<SessionRequest> GetExpectedSessionRequestByAccount(Guid accountId)
        {
            if (accountId == System.Guid.Empty)
            {
                throw new System.ArgumentException("accountId");
            }

            var resource = GetExpectedSessionByAccountUrl(accountId);

            return await _microServiceClient.Get<SessionRequest>(_baseUrl.Append(resource), null);
        }

        public async Task<SessionRequest[]> GetSessionRequests(SessionRequestQuery queryParams, TimeRanges? timeRange, System.DateTime? to)
        {
            if (queryParams == null)
            {
                throw new System.ArgumentNullException(nameof(queryParams));
            }

            var parameters = new Dictionary<string, object>();

            CreateQueryParams(queryParams, parameters);

            // An end time without a range is rejected. A range without an end time is allowed and
            // sends no "to" parameter.
            if (to.HasValue && !timeRange.HasValue)
            {
                throw new System.ArgumentException("Invalid input: time range is empty");
            }

            if (to.HasValue)
            {
                parameters.Add("to", to.Value);
            }

            // The range becomes a path segment named after its enum member, so a value X yields
            // /api/sessionRequests/X. With no range, the bare collection path is used.
            var resource = timeRange.HasValue
                ? $"{GetSessionRequestsUrl()}/{timeRange.Value}"
                : GetSessionRequestsUrl();

            // With no filters and no end time the dictionary is empty, and null is passed in its
            // place.
            return parameters.Count == 0
                ? await _microServiceClient.Get<SessionRequest[]>(_baseUrl.Append(resource), null)
                : await _microServiceClient.Get<SessionRequest[]>(_baseUrl.Append(resource), parameters);
        }

        /// <summary>
        /// This method is not marked async, so the client's task is returned directly while the
        /// null check still throws synchronously to the caller.
        /// </summary>
        public Task<ResultSet<SessionRequest>> GetSessionRequests(SessionRequestQuery queryParams, System.DateTime? from, System.DateTime? to, SessionRequestSortKey orderBy, SortOrder direction, int count, int offset,
            bool includeTotalCount)
        {
            if (queryParams == null)
            {
                throw new System.ArgumentNullException(nameof(queryParams));
            }

            var parameters = new Dictionary<string, object>();

            CreateQueryParams(queryParams, parameters);

            if (from != null)
            {
                parameters.Add("from", from.Value);
            }

            if (to != null)
            {
                parameters.Add("to", to.Value);
            }

            // Sorting and paging values are always sent, even when count or offset is zero, unlike
            // the optional filters and dates above.
            parameters.Add("orderBy", orderBy);
            parameters.Add("direction", direction);
            parameters.Add("count", count);
            parameters.Add("offset", offset);
            parameters.Add("includeTotalCount", includeTotalCount);

            return _microServiceClient
                .Get<ResultSet<SessionRequest>>(_baseUrl.Append(GetSessionRequestsUrl("2")), parameters);
        }

        public async Task<SessionRequest> GetLastCreatedSessionRequest(SessionRequestQuery queryParams)
        {
            if (queryParams == null)
            {
                throw new System.ArgumentNullException(nameof(queryParams));
            }

            var parameters = new Dictionary<string, object>();

            CreateQueryParams(queryParams, parameters);

            var url = GetLastCreatedSessionRequestUrl();
            // An empty query object yields an empty dictionary, which is replaced by null for the
            // call.
            return parameters.Count == 0
                ? await _microServiceClient
                    .Get<SessionRequest>(_baseUrl.Append(url), null)
                : await _microServiceClient
                    .Get<SessionRequest>(_baseUrl.Append(url), parameters);
        }

        public async Task<IHttpCreationResponse<NewSessionRequestResponse>> CreateSessionRequest(NewSessionRequest newSessionRequest, Guid environmentId)
        {
            // The environment id is checked before the body, so the id error is reported when both
            // are invalid.
            if (environmentId == System.Guid.Empty)
            {
                throw new System.ArgumentException("environmentId");
            }

            if (newSessionRequest == null)
            {
                throw new System.ArgumentNullException(nameof(newSessionRequest));
            }

            var resource = GetSessionRequestCollectionUrl(environmentId);
            // The two-type Create is used so that the creation response carries a typed
            // NewSessionRequestResponse.
            return await _microServiceClient.Create<NewSessionRequest, NewSessionRequestResponse>(
                _baseUrl.Append(resource), newSessionRequest);
        }

        /// <summary>
        /// Adds a key only for each filter that is set: the nullable ids when they have a value,
        /// and the States and Results arrays when they are non-null and non-empty. For example, a
        /// query with only TestRunId set produces a single entry, testRunId. Its keys differ from
        /// the from, to and paging keys the callers add afterwards, so no Add meets a duplicate.
        /// </summary>
        private static void CreateQueryParams(SessionRequestQuery queryParams, Dictionary<string, object> parameters)
        {
            if (queryParams.EnvironmentId.HasValue)
            {
                parameters.Add("environmentId", queryParams.EnvironmentId.Value);
            }

            if (queryParams.ScheduleId.HasValue)
            {
                parameters.Add("scheduleId", queryParams.ScheduleId.Value);
            }

            if (queryParams.TestRunId.HasValue)
            {
                parameters.Add("testRunId", queryParams.TestRunId.Value);
            }

            if (queryParams.States != null && queryParams.States.Length > 0)
            {
                parameters.Add("states", queryParams.States);
            }

            if (queryParams.Results != null && queryParams.Results.Length > 0)
            {
                parameters.Add("results", queryParams.Results);
            }
        }

        private static string GetExpectedSessionByAccountUrl(Guid accountId)
        {
            return $"/api/accounts/{accountId}/expectedSessionRequest";
        }

        /// <summary>
        /// A non-null version is inserted as a v-prefixed segment: "2" gives
        /// /api/v2/sessionRequests, while null gives /api/sessionRequests.
        /// </summary>
        private static string GetSessionRequestsUrl(string version = null)
        {
            if (version != null)
            {
                return "/api/v" + version + "/sessionRequests";
            }

            return "/api/sessionRequests";
        }

        private static string GetLastCreatedSessionRequestUrl()
        {
            return $"{GetSessionRequestsUrl()}/lastCreated";
        }

        /// <summary>
        /// Built on the unversioned collection path, so the single-item, keep-alive and lastCreated
        /// URLs all sit under /api/sessionRequests.
        /// </summary>
        private static string GetSingleSessionRequestUrl(Guid requestId)
        {
            return $"{GetSessionRequestsUrl()}/{requestId}";
        }

        /// <summary>
        /// Creation is scoped to an environment, so it posts under
        /// /api/environments/{id}/sessionRequests rather than the plain collection.
        /// </summary>
        private static string GetSessionRequestCollectionUrl(Guid environmentId)
        {
            return $"/api/environments/{environmentId}/sessionRequests";
        }

        private static string GetFailedSessionRequestsByAccountsUrl(Guid accountId)
        {
            return $"/api/accounts/{accountId}/failedSessionRequests";
        }
    }
}
