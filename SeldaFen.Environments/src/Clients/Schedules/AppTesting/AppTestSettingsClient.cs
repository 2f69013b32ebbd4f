/*
 * Reads and updates the single app test settings object that belongs to a schedule. Both
 * operations share one path from GetUri, appended to the configured host and sent through the
 * shared microservice client.
 */
using System;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Schedules.AppTesting;

namespace SeldaFen.Environments.Clients.Schedules.AppTesting
{
    public class AppTestSettingsClient: IAppTestSettingsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;
        
        public AppTestSettingsClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }
        
        /// <summary>
        /// There is one settings object per schedule: the path carries no settings id, so the
        /// schedule id alone selects it.
        /// </summary>
        public async Task<SeldaFen.Environments.Schedules.AppTesting.AppTestSettings> GetAppTestSettingsBySchedule(Guid scheduleId)
        {
            if (scheduleId == Guid.Empty)  throw new ArgumentException(nameof(scheduleId));
            
            var getUri = GetUri(scheduleId);
            
            return await _microServiceClient.Get<SeldaFen.Environments.Schedules.AppTesting.AppTestSettings>(
                _baseUrl.Append(getUri)
            );
        }
        
        /// <summary>
        /// The update body is required and is sent whole to the same path that the read uses. It is
        /// awaited, so the client's exceptions surface through this method's task.
        /// </summary>
        public async Task UpdateAppTestSettings(Guid scheduleId, AppTestSettingsUpdate appTestSettingsUpdate)
        {
            if (scheduleId == Guid.Empty)  throw new ArgumentException(nameof(scheduleId));
            if (appTestSettingsUpdate == null) throw new ArgumentNullException(nameof(appTestSettingsUpdate));

            var updateUri = GetUri(scheduleId);

            await _microServiceClient.Update(
                _baseUrl.Append(updateUri), 
                appTestSettingsUpdate
            );
        }

        /// <summary>
        /// For example, schedule id s gives api/schedules/s/appTestSettings.
        /// </summary>
        private static string GetUri(Guid scheduleId)
        {
            return $"api/schedules/{scheduleId}/appTestSettings";
        }
    }
}
