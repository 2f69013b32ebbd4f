/*
 * Requests pass and fail counts for one measurement in one environment and application from the
 * virtual user results service. The three overloads validate the same arguments and build the same
 * successRate path. They differ only in what they add: nothing, a time range path segment, or a
 * time range plus an end date in the query. limit always travels as a query value, and each call
 * awaits the shared microservice client with ConfigureAwait(false), so the continuation does not
 * return to the caller's synchronization context.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using SeldaFen.VirtualUserResults.Dtos;

using MideZa.Core.Constants.Time;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.VirtualUserResults.Clients.SuccessRates
{
    public class AppPerformanceSuccessRateService : IAppPerformanceSuccessRateService
    {
        private readonly IMicroServiceClient _microServiceClient;
        /// <summary>
        /// Host read from settings at construction; all success rate paths are appended to it.
        /// </summary>
        private readonly Uri _baseUrl;

        public AppPerformanceSuccessRateService(IMicroServiceClient microServiceClient, IVirtualUserResultsClientSettings settings)
        {
            if (microServiceClient == null)
                throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient;
            _baseUrl = settings.Host;
        }

        /// <summary>Get success rate statistics for specified measurement in specified environment/application.</summary>
        /// <param name="environmentId">EnvironmentId</param>
        /// <param name="applicationId">ApplicationId</param>
        /// <param name="measurementId">MeasurementId</param>
        /// <param name="limit">Max success rate expected</param>
        public async Task<PerformanceSuccessRate> GetPerformanceSuccessRate(Guid environmentId, Guid applicationId, string measurementId, double limit)
        {
            // Validation runs before any URL is built, so an empty Guid, a null or empty
            // measurementId or a negative limit throws without sending a request; a limit of 0
            // passes.
            if (environmentId == Guid.Empty)
                throw new ArgumentException("Value cannot be empty.", nameof(environmentId));
            if (applicationId == Guid.Empty)
                throw new ArgumentException("Value cannot be empty.", nameof(applicationId));
            if (string.IsNullOrEmpty(measurementId))
                throw new ArgumentException("Value cannot be null or empty.", nameof(measurementId));
            if (limit < 0)
                throw new ArgumentOutOfRangeException(nameof(limit), "cannot be negative");

            // For environment e, application a and measurement m the path is
            // api/environments/e/applications/a/measurements/m/successRate, with measurementId
            // inserted as given.
            var url = _baseUrl.Append(GetUrl(environmentId, applicationId, measurementId));
            // A new dictionary is built on each call to hold limit, so concurrent calls on this
            // singleton share no query state.
            var queryparams = new Dictionary<string, object>()
            {
                ["limit"] = limit
            };

            // Because of ConfigureAwait(false), the rest of the method may run on any thread pool
            // thread rather than the caller's context.
            return await _microServiceClient.Get<PerformanceSuccessRate>(url, queryparams).ConfigureAwait(false);
        }

        /// <summary>Get success rate statistics for specified measurement in specified environment/application.</summary>
        /// <param name="environmentId">EnvironmentId</param>
        /// <param name="applicationId">ApplicationId</param>
        /// <param name="measurementId">MeasurementId</param>
        /// <param name="limit">Max success rate expected</param>
        public async Task<PerformanceSuccessRate> GetPerformanceSuccessRate(Guid environmentId, Guid applicationId, string measurementId, double limit, TimeRanges timeRange)
        {
            if (environmentId == Guid.Empty)
                throw new ArgumentException("Value cannot be empty.", nameof(environmentId));
            if (applicationId == Guid.Empty)
                throw new ArgumentException("Value cannot be empty.", nameof(applicationId));
            if (string.IsNullOrEmpty(measurementId))
                throw new ArgumentException("Value cannot be null or empty.", nameof(measurementId));
            if (limit < 0)
                throw new ArgumentOutOfRangeException(nameof(limit), "cannot be negative");

            // timeRange is appended after successRate in its string form, giving
            // .../measurements/m/successRate/{timeRange}.
            var url = _baseUrl.Append($"{GetUrl(environmentId, applicationId, measurementId)}/{timeRange}");
            var queryparams = new Dictionary<string, object>()
            {
                ["limit"] = limit
            };

            return await _microServiceClient.Get<PerformanceSuccessRate>(url, queryparams).ConfigureAwait(false);
        }

        /// <summary>Get success rate statistics for specified measurement in specified environment/application in the specified time range and to specified date.</summary>
        /// <param name="to">To (in UTC)</param>
        /// <param name="environmentId">EnvironmentId</param>
        /// <param name="applicationId">ApplicationId</param>
        /// <param name="measurementId">MeasurementId</param>
        /// <param name="limit">Max success rate expected</param>
        public async Task<PerformanceSuccessRate> GetPerformanceSuccessRate(Guid environmentId, Guid applicationId, string measurementId, double limit, TimeRanges timeRange, DateTime to)
        {
            // These are the same checks as in the other overloads, and they run before to is used,
            // so a bad argument fails whatever the date.
            if (environmentId == Guid.Empty)
                throw new ArgumentException("Value cannot be empty.", nameof(environmentId));
            if (applicationId == Guid.Empty)
                throw new ArgumentException("Value cannot be empty.", nameof(applicationId));
            if (string.IsNullOrEmpty(measurementId))
                throw new ArgumentException("Value cannot be null or empty.", nameof(measurementId));
            if (limit < 0)
                throw new ArgumentOutOfRangeException(nameof(limit), "cannot be negative");

            var url = _baseUrl.Append($"{GetUrl(environmentId, applicationId, measurementId)}/{timeRange}");
            // to is sent next to limit as a query value, not in the path; the time range still
            // selects the path segment.
            var queryparams = new Dictionary<string, object>()
            {
                ["limit"] = limit,
                ["to"] = to,
            };

            return await _microServiceClient.Get<PerformanceSuccessRate>(url, queryparams).ConfigureAwait(false);
        }

        private static string GetUrl(Guid environmentId, Guid applicationId, string measurementId)
        {
            // Shared by all three overloads, so the route differs only in its optional time range
            // suffix.
            return $"api/environments/{environmentId}/applications/{applicationId}/measurements/{measurementId}/successRate";
        }
    }
}
