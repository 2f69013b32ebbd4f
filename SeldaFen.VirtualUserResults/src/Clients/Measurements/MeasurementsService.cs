/*
 * Client for the measurements collection of the virtual user results service. It lists
 * measurements filtered by environment, application, time range and end date, pages through them
 * with a versioned endpoint, reads measurement keys and purges old rows. Every method builds a URL
 * from the host in settings plus a relative path, collects query parameters in a dictionary, and
 * delegates the request to the shared microservice client. Filters that are absent are left out of
 * the query instead of being sent empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using SeldaFen.VirtualUserResults.Dtos;
using SeldaFen.VirtualUserResults.Dtos.Measurements;

using MideZa.Core.Constants.Time;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;

namespace SeldaFen.VirtualUserResults.Clients.Measurements
{
    public sealed class MeasurementsService : IMeasurementsService
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public MeasurementsService(IMicroServiceClient microServiceClient, IVirtualUserResultsClientSettings settings)
        {
            if (microServiceClient == null)
                throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient;
            _baseUrl = settings.Host;
        }

        /// <summary>
        /// Sends dateLimit and maxToDelete as query string values on a DELETE to the unversioned
        /// collection; when no maxToDelete is passed, 50000 is sent.
        /// </summary>
        public async Task DeleteOldMeasurements(DateTime dateLimit, int maxToDelete = 50000)
        {
            var queryParams = new Dictionary<string, object>()
            {
                ["dateLimit"] = dateLimit,
                ["maxToDelete"] = maxToDelete,
            };
            var url = _baseUrl
                .Append(GetCollectionUrl())
                .Append(queryParams);

            await _microServiceClient.Delete(url);
        }
        /// <summary>
        /// Paged query against /api/v2/measurements: direction, count, offset and includeTotalCount
        /// are always sent, while from, to and the two ids are sent only when set. queryParams must
        /// not be null, because its ids are read without a null check.
        /// </summary>
        public Task<ResultSet<Measurement>> GetMeasurements(DateTime? from, DateTime? to, MeasurementQuery queryParams, SortOrder direction, int count, int offset, bool includeTotalCount)
        {
            var url = _baseUrl.Append(GetCollectionUrl("2"));
            var requestParameters = new Dictionary<string, object>()
            {
                ["direction"] = direction,
                ["count"] = count,
                ["offset"] = offset,
                ["includeTotalCount"] = includeTotalCount,
            };

            if (from.HasValue)
                requestParameters.Add("from", from);

            if (to.HasValue)
                requestParameters.Add("to", to);

            if (queryParams.EnvironmentId.HasValue)
                requestParameters.Add("environmentId", queryParams.EnvironmentId.Value);

            if (queryParams.ApplicationId.HasValue)
                requestParameters.Add("applicationId", queryParams.ApplicationId.Value);

            return _microServiceClient.Get<ResultSet<Measurement>>(url, requestParameters);
        }

        public async Task<Measurement[]> GetMeasurements(MeasurementQuery query = null)
        {
            var url = _baseUrl.Append(GetCollectionUrl());

            return await GetMeasurementsByTimeRangeInternal(url, query);
        }

        public async Task<Measurement[]> GetMeasurements(TimeRanges timeRange, MeasurementQuery query = null)
        {
            // timeRange becomes the last path segment in its string form, giving
            // /api/measurements/{timeRange}.
            var url = _baseUrl.Append(GetCollectionByTimeRangeUrl(timeRange));

            return await GetMeasurementsByTimeRangeInternal(url, query);
        }

        public async Task<Measurement[]> GetMeasurements(TimeRanges timeRange, DateTime to, MeasurementQuery query = null)
        {
            var url = _baseUrl.Append(GetCollectionByTimeRangeUrl(timeRange));

            // Same endpoint as the time range overload, with to also sent as a query value.
            return await GetMeasurementsByTimeRangeInternal(url, query, to);
        }

        public async Task<MeasurementKey[]> GetMeasurementKeysByEnvironment(Guid environmentId)
        {
            var url = _baseUrl.Append($"api/environments/{environmentId}/measurementKeys");

            return await _microServiceClient.Get<MeasurementKey[]>(url);
        }

        /// <summary>
        /// Lists measurement keys across all environments; the environment overload above narrows
        /// the list to one environment through its own path.
        /// </summary>
        public async Task<MeasurementKey[]> GetMeasurementKeys()
        {
            var url = _baseUrl.Append("api/measurementKeys");

            return await _microServiceClient.Get<MeasurementKey[]>(url);
        }

        private async Task<Measurement[]> GetMeasurementsByTimeRangeInternal(Uri url, MeasurementQuery query, DateTime? to = null)
        {
            var queryParams = GetQueryParams(query, to);
            Measurement[] items;

            // An empty filter set calls the overload without query parameters. A null query with
            // no end date therefore yields a bare GET on url, while a query with only
            // EnvironmentId yields a single environmentId parameter.
            if (queryParams.Any())
                items = await _microServiceClient.Get<Measurement[]>(url, queryParams);
            else
                items = await _microServiceClient.Get<Measurement[]>(url);

            return items;
        }

        private static IReadOnlyDictionary<string, object> GetQueryParams(MeasurementQuery query, DateTime? to = null)
        {
            // A null query is allowed here: the null-conditional reads turn it into two null ids,
            // which add nothing.
            return GetQueryParams(query?.EnvironmentId, query?.ApplicationId, to);
        }

        private static IReadOnlyDictionary<string, object> GetQueryParams(Guid? environmentId, Guid? applicationId, DateTime? to = null)
        {
            var queryParams = new Dictionary<string, object>();

            if (environmentId.HasValue)
                queryParams.Add("environmentId", environmentId.Value);

            if (applicationId.HasValue)
                queryParams.Add("applicationId", applicationId.Value);

            if (to.HasValue)
                queryParams.Add("to", to);

            return queryParams;
        }

        /// <summary>
        /// With version 2 the path is /api/v2/measurements; with no version it is
        /// /api/measurements.
        /// </summary>
        private static string GetCollectionUrl(string version = null)
        {
            if (version != null)
                return $"/api/v{version}/measurements";

            return $"/api/measurements";
        }

        private static string GetCollectionByTimeRangeUrl(TimeRanges timeRange)
        {
            return $"/api/measurements/{timeRange}";
        }
    }
}
