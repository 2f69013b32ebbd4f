/*
 * Wraps two test-run endpoints of the remote service: deleting a run, and fetching its statistics
 * over a time window. Both build a path under /api/testRuns/{id} on the configured host and send
 * it through the shared microservice client.
 */
namespace SeldaFen.SessionRequests.Clients.TestRuns
{
    using SeldaFen.SessionRequests.Dtos.TestRuns;
    using MideZa.Core.Extensions.Uris;
    using MideZa.Core.MicroServiceClients;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class TestRunClient : ITestRunClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public TestRunClient(
            IMicroServiceClient microServiceClient,
            ISessionRequestsClientSettings settings)
        {
            // Settings is checked before the client, so when both are null the settings error is
            // the one thrown.
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));

            _baseUrl = settings.Host;
        }

        public async Task DeleteTestRun(Guid testRunId)
        {
            var endpoint = $"/api/testRuns/{testRunId}";

            await _microServiceClient.Delete(_baseUrl.Append(endpoint));
        }

        /// <summary>
        /// The time window goes as query parameters named from and to, not in the path.
        /// </summary>
        public Task<TestRunStats> GetStats(Guid testRunId, DateTime from, DateTime to)
        {
            var url = _baseUrl.Append($"/api/testRuns/{testRunId}/statistics");

            var queryParameters = new Dictionary<string, object>
            {
                { "from", from },
                { "to", to },
            };

            return _microServiceClient.Get<TestRunStats>(url, queryParameters);
        }
    }
}
