/*
 * Fetches the login success rate of one environment over a named time range. GetQueryUri places
 * both the environment id and the TimeRanges value in the path, which is appended to the host from
 * settings. An optional end time travels as a "to" query parameter.
 */
using System;
using System.Threading.Tasks;
using MideZa.Core.Constants.Time;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.SessionRequests.Dtos.Requests;

namespace SeldaFen.SessionRequests.Clients.Requests.LoginSuccessRate
{
    public sealed class LoginSuccessRateService : ILoginSuccessRateService
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public LoginSuccessRateService(IMicroServiceClient microServiceClient, ISessionRequestsClientSettings settings)
        {
            if (settings == null)
            {
                throw new System.ArgumentNullException(nameof(settings));
            }

            _microServiceClient = microServiceClient ?? throw new System.ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        public async Task<Dtos.Requests.LoginSuccessRate> GetLoginSuccessRateByEnvironment(Guid environmentId, TimeRanges timeRange, System.DateTime? to = null)
        {
            if (environmentId == System.Guid.Empty)
            {
                throw new System.ArgumentException("environmentId");
            }

            var parameters = new System.Collections.Generic.Dictionary<string, object>();

            // Only a supplied end time adds an entry. When it is null, the dictionary stays empty.
            if (to != null)
            {
                parameters.Add("to", to.Value);
            }

            var resource = GetQueryUri(environmentId, timeRange);

            // An empty dictionary is swapped for null, so without "to" the client gets no
            // parameters at all. With "to" set, the dictionary holds exactly one entry.
            return parameters.Count == 0
                ? await _microServiceClient.Get<Dtos.Requests.LoginSuccessRate>(_baseUrl.Append(resource), null)
                : await _microServiceClient.Get<Dtos.Requests.LoginSuccessRate>(_baseUrl.Append(resource), parameters);
        }

        private static string GetCollectionUri(Guid environmentId)
        {
            return $"/api/environments/{environmentId}/sessionrequests/successRate";
        }

        private static string GetQueryUri(Guid environmentId, TimeRanges timeRange)
        {
            // The TimeRanges value is written as its enum member name in the last path segment.
            return $"/api/environments/{environmentId}/sessionrequests/successRate/{timeRange}";
        }
    }
}
