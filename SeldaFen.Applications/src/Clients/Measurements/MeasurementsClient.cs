/*
 * Reads measurements as plain string arrays, either for a whole application or for one script, and
 * replaces a script's measurements, through the injected IMicroServiceClient on the settings host.
 * Reads and writes for a script share one path from GetMeasurementsByScriptUrl, so an update goes
 * to the same address that GetMeasurementsByScript reads. The application view has its own path.
 * Empty ids and a null update are rejected before any request is made.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.Measurements;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Applications.Clients.Measurements
{
    public sealed class MeasurementsClient : IMeasurementsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public MeasurementsClient(IMicroServiceClient microServiceClient, IApplicationsClientSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        /// <summary>
        /// Application-level view, for example /api/applications/A/measurements; there is no update
        /// at this level.
        /// </summary>
        public async Task<string[]> GetMeasurementsByApplication(Guid applicationId)
        {
            if (applicationId == Guid.Empty) throw new ArgumentException(nameof(applicationId));
            var url = GetMeasurementsByAppUrl(applicationId);
            return await _microServiceClient.Get<string[]>(_baseUrl.Append(url));
        }

        public async Task<string[]> GetMeasurementsByScript(Guid scriptId)
        {
            if (scriptId == Guid.Empty) throw new ArgumentException(nameof(scriptId));
            var url = GetMeasurementsByScriptUrl(scriptId);
            return await _microServiceClient.Get<string[]>(_baseUrl.Append(url));
        }

        public async Task UpdateMeasurements(Guid scriptId, MeasurementsUpdate measurementsUpdate)
        {
            if (scriptId == Guid.Empty) throw new ArgumentException(nameof(scriptId));
            if (measurementsUpdate == null) throw new ArgumentNullException(nameof(measurementsUpdate));
            // The update is keyed by script id only, for example /api/scripts/S/measurements.
            var url = GetMeasurementsByScriptUrl(scriptId);
            await _microServiceClient.Update(_baseUrl.Append(url), measurementsUpdate);
        }


        private static string GetMeasurementsByAppUrl(Guid applicationId)
        {
            return $"/api/applications/{applicationId}/measurements";
        }
        
        /// <summary>
        /// Shared by the script read and the update, so changing it moves both.
        /// </summary>
        private static string GetMeasurementsByScriptUrl(Guid scriptId)
        {
            return $"/api/scripts/{scriptId}/measurements";
        }
    }
}
