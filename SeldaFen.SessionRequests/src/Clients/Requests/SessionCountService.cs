/*
 * Fetches the session count of one test run from a remote service, with an optional filter on
 * request states. Both overloads reject an empty id and build the same relative path from it. They
 * append that path to the configured host and return the microservice client's task without
 * awaiting it, so any failure surfaces where the caller awaits.
 */
namespace SeldaFen.SessionRequests.Clients.Requests
{
    using SeldaFen.SessionRequests.Dtos.Requests;
    using MideZa.Core.Extensions.Uris;
    using MideZa.Core.MicroServiceClients;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public sealed class SessionCountService : ISessionCountService
    {
        private readonly Uri _baseUrl;
        private readonly IMicroServiceClient _microServiceClient;

        public SessionCountService(
            IMicroServiceClient microServiceClient,
            ISessionRequestsClientSettings settings)
        {
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));

            // A null settings object and a settings object whose Host is null both throw, and both
            // errors carry the settings parameter name.
            _baseUrl = settings?.Host ?? throw new ArgumentNullException(nameof(settings));
        }

        public Task<SessionCount> GetSessionCountByTestRun(Guid testRunId)
        {
            if (testRunId == Guid.Empty)
            {
                throw new ArgumentException(nameof(testRunId));
            }

            string path = GetSessionCountUrl(testRunId);

            return _microServiceClient.Get<SessionCount>(_baseUrl.Append(path));
        }

        public Task<SessionCount> GetSessionCountByTestRun(Guid testRunId, SessionRequestStates[] states)
        {
            if (testRunId == Guid.Empty)
            {
                throw new ArgumentException(nameof(testRunId));
            }

            // Only null is rejected; an empty array is still passed on under the states key.
            if (states == null)
            {
                throw new ArgumentNullException(nameof(states));
            }

            var queryParameters = new Dictionary<string, object>
            {
                { "states", states }
            };

            string path = GetSessionCountUrl(testRunId);

            return _microServiceClient.Get<SessionCount>(_baseUrl.Append(path), queryParameters);
        }

        private static string GetSessionCountUrl(Guid testRunId)
        {
            // For the id 11111111-1111-1111-1111-111111111111 this gives
            // /api/testRuns/11111111-1111-1111-1111-111111111111/sessionCount, since interpolation
            // uses the Guid's default hyphenated format.
            return $"/api/testRuns/{testRunId}/sessionCount";
        }
    }
}
