/*
 * Deletes one test run on the virtual user results service by sending a DELETE to
 * /api/testRuns/{testRunId} under the configured host.
 */
using System;
using System.Threading.Tasks;

using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.VirtualUserResults.Clients.TestRuns
{
    public class VirtualUserResultsByTestRunClient : IVirtualUserResultsByTestRunClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public VirtualUserResultsByTestRunClient(IMicroServiceClient microServiceClient, IVirtualUserResultsClientSettings settings)
        {
            // settings is checked first, so when both arguments are null the exception names
            // settings.
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        public async Task DeleteTestRun(Guid testRunId)
        {
            // The Guid is formatted into the path and is its only varying part.
            var relativeUri = $"/api/testRuns/{testRunId}";

            await _microServiceClient.Delete(_baseUrl.Append(relativeUri));
        }
    }
}
