/*
 * Manages session metric queries on the environments service through two route shapes. Listing and
 * creation are nested under /api/environments/{environmentId}/sessionMetricsQueries. Reading,
 * updating and deleting a single query use /api/sessionMetricsQueries/{queryId}. Every public
 * method first rejects Guid.Empty, then appends the relative path to the host captured from the
 * settings in the constructor and forwards the call to the shared microservice client.
 */
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Environments.SessionMetrics;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Environments
{
    public class SessionMetricQueryClient : ISessionMetricQueryClient
    {
        readonly IMicroServiceClient _microServiceClient;
        readonly Uri _baseUrl;

        public SessionMetricQueryClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        public async Task<SessionMetricQuery[]> GetQueriesByEnvironment(Guid environmentId)
        {
            if (environmentId == Guid.Empty) throw new ArgumentException(nameof(environmentId));
            var url = GetSessionMetricQueryByEnvironmentUrl(environmentId);
            return await _microServiceClient.Get<SessionMetricQuery[]>(_baseUrl.Append(url));
        }

        /// <summary>
        /// Posts to the same environment-scoped path that GetQueriesByEnvironment reads from. Only
        /// the environment id is validated; the body is passed on as given.
        /// </summary>
        public async Task<NewSessionMetricQueryResponse> CreateSessionMetricQueryByEnvironment(
            Guid environmentId, NewSessionMetricQuery newSessionMetricQuery)
        {
            if (environmentId == Guid.Empty) throw new ArgumentException(nameof(environmentId));
            var url = GetSessionMetricQueryByEnvironmentUrl(environmentId);
            var result = await _microServiceClient
                .Create<NewSessionMetricQuery, NewSessionMetricQueryResponse>(
                    _baseUrl.Append(url),
                    newSessionMetricQuery);
            // The creation call returns a wrapper, and only its Resource, the typed
            // NewSessionMetricQueryResponse, reaches the caller.
            return result.Resource;
        }

        public async Task<SessionMetricQuery> GetQueryById(Guid queryId)
        {
            if (queryId == Guid.Empty) throw new ArgumentException(nameof(queryId));
            var url = GetSessionMetricsQueriesByIdUrl(queryId); 
            return await _microServiceClient.Get<SessionMetricQuery>(_baseUrl.Append(url));
        }

        /// <summary>
        /// Sends the update to the single-query path that GetQueryById and DeleteQuery also use.
        /// </summary>
        public async Task UpdateQuery(Guid queryId, SessionMetricQueryUpdate sessionMetricQueryUpdate)
        {
            if (queryId == Guid.Empty) throw new ArgumentException(nameof(queryId));
            var url = GetSessionMetricsQueriesByIdUrl(queryId); 
            await _microServiceClient.Update(_baseUrl.Append(url), sessionMetricQueryUpdate);
        }

        public async Task DeleteQuery(Guid queryId)
        {
            if (queryId == Guid.Empty) throw new ArgumentException(nameof(queryId));
            var url = GetSessionMetricsQueriesByIdUrl(queryId); 
            await _microServiceClient.Delete(_baseUrl.Append(url));
        }

        /// <summary>
        /// For environment id E this produces /api/environments/E/sessionMetricsQueries, with the
        /// Guid in its default hyphenated form.
        /// </summary>
        private static string GetSessionMetricQueryByEnvironmentUrl(Guid environmentId)
            => string.Format("/api/environments/{0}/sessionMetricsQueries", environmentId);

        /// <summary>
        /// The single-query route is not nested under an environment, so the query id alone
        /// addresses it.
        /// </summary>
        private static string GetSessionMetricsQueriesByIdUrl(Guid queryId)
            => string.Format("/api/sessionMetricsQueries/{0}", queryId);

    }
}
