/*
 * Wraps the test-run endpoints of the environments service for listing, reading, creating,
 * updating, deleting and posting events. Each method checks its required arguments first. It then
 * builds a path under "/api/testRuns" with the private helpers, joins it to the host taken from
 * settings and forwards the call to the injected micro-service client. Every await uses
 * ConfigureAwait(false), so continuations do not resume on the caller's synchronization context.
 */
namespace SeldaFen.Environments.Clients.TestRuns
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using SeldaFen.Environments.TestRuns;
    using MideZa.Core.Extensions.Uris;
    using MideZa.Core.MicroServiceClients;
    using MideZa.Core.Storage;

    public class TestRunsClient : ITestRunsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        /// <summary>
        /// Host captured once from settings; all request paths are appended to it.
        /// </summary>
        private readonly Uri _baseUrl;

        public TestRunsClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
        }

        public async Task<TestRun> GetTestRunById(Guid testRunId, TestRunIncludeOptions includeOptions)
        {
            if (testRunId == Guid.Empty)
            {
                throw new ArgumentException(nameof(testRunId));
            }

            var baseUrl = GetBaseUrl();

            // The include options are always sent, and the id is appended as a path segment below
            // "/api/testRuns".
            var arguments = new Dictionary<string, object>
            {
                { "includeOptions", includeOptions }
            };

            return await _microServiceClient.Get<TestRun>(_baseUrl.Append(baseUrl).Append(testRunId), arguments).ConfigureAwait(false);
        }

        /// <summary>
        /// Paged list call. The paging options are required, while states and environment id are
        /// optional filters.
        /// </summary>
        public async Task<ResultSet<TestRun>> GetTestRuns(TestState[] states, Guid? environmentId, PaginationOptions<TestRunSortKey> paginationOptions, TestRunIncludeOptions includeOptions)
        {
            if (paginationOptions == null)
            {
                throw new ArgumentNullException(nameof(paginationOptions));
            }

            var baseUrl = GetBaseUrl();

            // Numbers and flags are formatted with the invariant culture. Count 50, Offset 100 and
            // IncludeTotalCount true are sent as "50", "100" and "True" whatever the machine's
            // locale.
            var arguments = new Dictionary<string, object>
            {
                { "direction", paginationOptions.Direction.ToString() },
                { "count", paginationOptions.Count.ToString(System.Globalization.CultureInfo.InvariantCulture) },
                { "includeTotalCount", paginationOptions.IncludeTotalCount.ToString(System.Globalization.CultureInfo.InvariantCulture) },
                { "offset", paginationOptions.Offset.ToString(System.Globalization.CultureInfo.InvariantCulture) },
                { "orderBy", paginationOptions.OrderBy.ToString() },
                { "includeOptions", includeOptions }
            };

            // Null or empty states send no states filter at all, rather than an empty one.
            if (states?.Any() == true)
            {
                arguments["states"] = states;
            }

            // Only a supplied environment id is added as a filter.
            if (environmentId.HasValue)
            {
                arguments["environmentId"] = environmentId.Value;
            }

            return await _microServiceClient.Get<ResultSet<TestRun>>(_baseUrl.Append(baseUrl), arguments).ConfigureAwait(false);
        }

        public async Task<NewTestRunResponse> Create(NewTestRun newTestRun)
        {
            if (newTestRun == null)
            {
                throw new ArgumentNullException(nameof(newTestRun));
            }

            var baseUrl = GetBaseUrl();

            // The micro-service client returns a wrapper, and only its Resource is handed back to
            // the caller.
            var newTestRunResponse = await _microServiceClient.Create<NewTestRun, NewTestRunResponse>(_baseUrl.Append(baseUrl), newTestRun).ConfigureAwait(false);

            return newTestRunResponse.Resource;
        }

        /// <summary>
        /// The id and the update body are both checked before the request goes to the per-run path.
        /// </summary>
        public async Task Update(Guid testRunId, TestRunUpdate update)
        {
            if (testRunId == Guid.Empty)
            {
                throw new ArgumentException(nameof(testRunId));
            }

            if (update == null)
            {
                throw new ArgumentNullException(nameof(update));
            }

            var baseUrl = GetById(testRunId);

            await _microServiceClient.Update(_baseUrl.Append(baseUrl), update).ConfigureAwait(false);
        }

        /// <summary>
        /// Comment changes go to their own path, "/api/testRuns/{id}" plus a "comment" segment, not
        /// to the general update path.
        /// </summary>
        public async Task UpdateComment(Guid testRunId, TestRunCommentUpdate update)
        {
            if (testRunId == Guid.Empty)
            {
                throw new ArgumentException(nameof(testRunId));
            }

            if (update == null)
            {
                throw new ArgumentNullException(nameof(update));
            }

            var baseUrl = GetById(testRunId);

            await _microServiceClient.Update(_baseUrl.Append(baseUrl).Append("comment"), update).ConfigureAwait(false);
        }

        /// <summary>
        /// Bulk delete sends the ids with a single request to the collection path rather than one
        /// request per id.
        /// </summary>
        public async Task Delete(Guid[] testRunIds)
        {
            if (testRunIds == null)
            {
                throw new ArgumentNullException(nameof(testRunIds));
            }

            // An empty id array is rejected, so no request is made when there is nothing to
            // delete.
            if (testRunIds.Length == 0)
            {
                throw new ArgumentException(nameof(testRunIds));
            }

            var baseUrl = GetBaseUrl();

            await _microServiceClient.Delete(_baseUrl.Append(baseUrl), testRunIds).ConfigureAwait(false);
        }

        /// <summary>
        /// Posts a new event to "/api/testRuns/{id}/events" and reads nothing back from the call.
        /// </summary>
        public async Task TriggerEvent(Guid testRunId, NewTestRunEvent testRunEvent)
        {
            if (testRunId == Guid.Empty)
            {
                throw new ArgumentException(nameof(testRunId));
            }

            if (testRunEvent == null)
            {
                throw new ArgumentNullException(nameof(testRunEvent));
            }

            var baseUrl = GetEventsUrl(testRunId);

            await _microServiceClient.Create(_baseUrl.Append(baseUrl), testRunEvent).ConfigureAwait(false);
        }

        /// <summary>
        /// Reads the events of one run from the same path that TriggerEvent posts to.
        /// </summary>
        public async Task<TestRunEvent[]> GetEventsByTestRun(Guid testRunId)
        {
            if (testRunId == Guid.Empty)
            {
                throw new ArgumentException(nameof(testRunId));
            }

            var baseUrl = GetEventsUrl(testRunId);

            return await _microServiceClient.Get<TestRunEvent[]>(_baseUrl.Append(baseUrl), null).ConfigureAwait(false);
        }

        private static string GetBaseUrl()
        {
            return "/api/testRuns";
        }

        /// <summary>
        /// Per-run path "/api/testRuns/{testRunId}", shared by the update, comment and events URLs.
        /// </summary>
        private static string GetById(Guid testRunId)
        {
            return $"{GetBaseUrl()}/{testRunId}";
        }

        private static string GetEventsUrl(Guid testRunId)
        {
            return GetById(testRunId) + "/events";
        }
    }
}
