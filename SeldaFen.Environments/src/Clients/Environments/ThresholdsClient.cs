/*
 * Manages thresholds on the environments service. GetAll turns the optional ThresholdQuery into a
 * dictionary of query-string values and calls the Get overload with or without parameters,
 * depending on whether any filter was set. GetById, Update and Delete address
 * /api/thresholds/{id}, while Create posts under /api/environments/{environmentId}/thresholds.
 * Each call appends its relative path to the host captured from the settings at construction and
 * forwards it to the shared microservice client.
 */
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Environments.Thresholds;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Environments
{
    public class ThresholdsClient : IThresholdsClient
    {
        readonly IMicroServiceClient _microServiceClient;
        readonly Uri _baseUrl;

        public ThresholdsClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        public async Task<Threshold[]> GetAll(ThresholdQuery query = null)
        {
            var url = GetBaseUrl();
            // The null-conditional reads turn a null query into four nulls, which GetQueryParams
            // turns into an empty dictionary.
            var queryParams = GetQueryParams(
                query?.EnvironmentId, query?.ApplicationId,query?.MeasurementId, query?.ThresholdType);
             // With no filters the parameterless Get is used, so no query dictionary is passed at
             // all. For example, a query with only EnvironmentId set sends one parameter,
             // environmentId.
             return queryParams.Any()
                ? await _microServiceClient.Get<Threshold[]>(_baseUrl.Append(url), queryParams)
                : await _microServiceClient.Get<Threshold[]>(_baseUrl.Append(url));
        }

        public async Task<Threshold> GetById(Guid thresholdId)
        {
            if (thresholdId == Guid.Empty) throw new ArgumentException(nameof(thresholdId));
            var url = GetByIdUrl(thresholdId);
            return await _microServiceClient.Get<Threshold>(_baseUrl.Append(url));
        }

        public async Task<NewThresholdResponse> Create(Guid environmentId, NewThreshold newThreshold)
        {
            if (environmentId == Guid.Empty) throw new ArgumentException(nameof(environmentId));
            // Creation uses the environment-scoped overload of GetBaseUrl, not the flat
            // /api/thresholds root that GetAll uses.
            var url = GetBaseUrl(environmentId);
            var result = await _microServiceClient.Create<NewThreshold, NewThresholdResponse>(_baseUrl.Append(url), newThreshold);
            // Only the typed Resource of the creation response is returned to the caller.
            return result.Resource;
        }

        public async Task Update(Guid thresholdId, ThresholdUpdate thresholdUpdate)
        {
            if (thresholdId == Guid.Empty) throw new ArgumentException(nameof(thresholdId));
            var url = GetByIdUrl(thresholdId);
            await _microServiceClient.Update(_baseUrl.Append(url), thresholdUpdate);
        }

        public async Task Delete(Guid thresholdId)
        {
            if (thresholdId == Guid.Empty) throw new ArgumentException(nameof(thresholdId));
            var url = GetByIdUrl(thresholdId);
            await _microServiceClient.Delete(_baseUrl.Append(url));
        }

        /// <summary>
        /// Adds one entry for each filter that has a value, in the order environmentId,
        /// applicationId, measurementId, thresholdType. measurementId is only tested against null,
        /// so an empty string is still sent as a parameter.
        /// </summary>
        private static Dictionary<string, object> GetQueryParams(
            Guid? environmentId, Guid? applicationId,string measurementId, ThresholdTypes? thresholdType)
        {
            var queryParams = new Dictionary<string, object>();
            if (environmentId.HasValue)
            {
                queryParams.Add("environmentId", environmentId.Value);
            }
            if (applicationId.HasValue)
            {
                queryParams.Add("applicationId", applicationId.Value);
            }
            if (measurementId != null)
            {
                queryParams.Add("measurementId", measurementId);
            }
            if (thresholdType.HasValue)
            {
                queryParams.Add("thresholdType", thresholdType.Value);
            }
            return queryParams;
        }

        private static string GetBaseUrl() 
            => "/api/thresholds";
        private static string GetByIdUrl(Guid thresholdId) 
            => string.Format("/api/thresholds/{0}", thresholdId);
        private static string GetBaseUrl(Guid environmentId) 
            => string.Format("/api/environments/{0}/thresholds", environmentId);
    }
}
