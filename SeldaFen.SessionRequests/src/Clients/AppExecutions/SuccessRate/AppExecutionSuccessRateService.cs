/*
 * Fetches success-rate figures for one environment through three overloads that differ only in how
 * much route and query they supply: the bare route, the route with a time-range segment, and that
 * route plus a "to" query value. All three reject a zero environment id before building the route
 * and send a single Get through the injected client. The host is read once in the constructor, and
 * no other state is kept between calls.
 */
using SeldaFen.SessionRequests.Dtos.AppExecutions.SuccessRate;
using MideZa.Core.Constants.Time;
using MideZa.Core.MicroServiceClients;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using static MideZa.Core.Extensions.Uris.UriExtensions;

namespace SeldaFen.SessionRequests.Clients.AppExecutions.SuccessRate
{
    public sealed class AppExecutionSuccessRateService : IAppExecutionSuccessRateService
    {
        private readonly IMicroServiceClient _microServiceClient;

        private readonly Uri _baseUrl;

        public AppExecutionSuccessRateService(IMicroServiceClient microServiceClient, ISessionRequestsClientSettings settings)
        {
            if (settings == null) { throw new ArgumentNullException(nameof(settings)); }

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        public async Task<AppExecutionSuccessRate[]> GetAppExecutionSuccessRateByEnvironment(Guid environmentId)
        {
            if (environmentId == Guid.Empty) { throw new ArgumentException(nameof(environmentId)); }

            var route = GetUri(environmentId);

            return await _microServiceClient.Get<AppExecutionSuccessRate[]>(_baseUrl.Append(route));
        }

        public async Task<AppExecutionSuccessRate[]> GetAppExecutionSuccessRateByEnvironment(Guid environmentId, TimeRanges timeRange)
        {
            if (environmentId == Guid.Empty) { throw new ArgumentException(nameof(environmentId)); }

            var route = GetUri(environmentId, timeRange);

            return await _microServiceClient.Get<AppExecutionSuccessRate[]>(_baseUrl.Append(route));
        }

        /// <summary>
        /// Here "to" is not nullable, so a caller with no end time uses the two-argument overload
        /// instead.
        /// </summary>
        public async Task<AppExecutionSuccessRate[]> GetAppExecutionSuccessRateByEnvironment(Guid environmentId, TimeRanges timeRange, DateTime to)
        {
            if (environmentId == Guid.Empty) { throw new ArgumentException(nameof(environmentId)); }

            var route = GetUri(environmentId, timeRange);

            // Unlike the other clients, "to" is formatted here with the round-trip "O" pattern.
            // The query carries an ISO 8601 string with seven fractional-second digits, followed
            // by Z, an offset or nothing depending on the value's Kind, rather than a DateTime the
            // client formats itself.
            var query = new Dictionary<string, object> { ["to"] = to.ToString("O") };

            return await _microServiceClient.Get<AppExecutionSuccessRate[]>(_baseUrl.Append(route), query);
        }

        private static string GetUri(Guid environmentId)
        {
            return $"/api/environments/{environmentId}/appExecutions/successRate";
        }

        private static string GetUri(Guid environmentId, TimeRanges timeRanges)
        {
            // This builds on the single-argument route, so the time range is always the segment
            // after successRate.
            return $"{GetUri(environmentId)}/{timeRanges}";
        }
    }
}
