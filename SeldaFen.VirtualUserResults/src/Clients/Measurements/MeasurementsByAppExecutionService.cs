/*
 * Sends measurements recorded for one app execution to the virtual user results service and reads
 * one back by id. Both calls build a path under the configured host, nested as
 * appExecutions/{id}/measurements, and hand it to the shared microservice client, which does the
 * HTTP work.
 */
using System;
using System.Threading.Tasks;

using SeldaFen.VirtualUserResults.Dtos.Measurements;

using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.VirtualUserResults.Clients.Measurements
{
    public class MeasurementsByAppExecutionService : IMeasurementsByAppExecutionService
    {
        private readonly IMicroServiceClient _microServiceClient;
        /// <summary>
        /// Host taken from settings once at construction; every request path is appended to it.
        /// </summary>
        private readonly Uri _baseUrl;

        public MeasurementsByAppExecutionService(IMicroServiceClient microServiceClient, IVirtualUserResultsClientSettings settings)
        {
            if (microServiceClient == null)
                throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient;
            _baseUrl = settings.Host;
        }

        public async Task AddMeasurementByAppExecution(Guid appExecutionId, NewMeasurement newMeasurement)
        {
            var url = _baseUrl.Append(GetCollectionUrl(appExecutionId));

            await _microServiceClient.Create(url, newMeasurement);
        }

        public async Task<Measurement> GetMeasurementById(Guid appExecutionId, string measurementId)
        {
            var url = _baseUrl.Append(GetSingleItemUrl(appExecutionId, measurementId));

            return await _microServiceClient.Get<Measurement>(url);
        }

        private string GetCollectionUrl(Guid appExecutionId)
        {
            return $"api/appExecutions/{appExecutionId}/measurements";
        }

        private string GetSingleItemUrl(Guid appExecutionId, string measurementId)
        {
            // measurementId is concatenated as given, so for id m1 the path becomes
            // api/appExecutions/{guid}/measurements/m1.
            return GetCollectionUrl(appExecutionId) + "/" + measurementId;
        }
    }
}
