/*
 * Manages the script configurations held under a schedule; each configuration is identified by an
 * app id and a script id within that schedule. GetBaseUrl gives the schedule's collection path,
 * which is used to list and to create. GetByIdUrl extends that path with app and script segments
 * to read, update or delete a single entry. Every method checks its Guid ids, builds the path,
 * appends it to the configured host and awaits the shared microservice client.
 */
using System;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Schedules.ScriptConfigurations;

namespace SeldaFen.Environments.Clients.Schedules.ScriptConfigurations
{
    public class ScriptConfigurationsClient : IScriptConfigurationsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        /// <summary>
        /// Host read from settings once; every path below is appended to it.
        /// </summary>
        private readonly Uri _baseUrl;
         
         public ScriptConfigurationsClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
         {
             if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
             if (settings == null) throw new ArgumentNullException(nameof(settings));
            
             _baseUrl = settings.Host;
             _microServiceClient = microServiceClient;
         }
 
        public async Task<SeldaFen.Environments.Schedules.ScriptConfigurations.ScriptConfiguration[]> GetAllByScheduleId(Guid scheduleId)
        {
            // An empty schedule id is refused before any request is sent.
            if (scheduleId == Guid.Empty) throw new ArgumentException(nameof(scheduleId));
    
            var uri = GetBaseUrl(scheduleId);
    
            return await _microServiceClient.Get<SeldaFen.Environments.Schedules.ScriptConfigurations.ScriptConfiguration[]>(
                _baseUrl.Append(uri)
            );
        }
        
        /// <summary>
        /// Posts to the collection path. The app and the script of the new configuration do not
        /// appear in the URL, which names only the schedule.
        /// </summary>
        public async Task Create(Guid scheduleId, NewScriptConfiguration newScriptConfiguration)
        {
            if (scheduleId == Guid.Empty) throw new ArgumentException(nameof(scheduleId));

            var uri = GetBaseUrl(scheduleId);

            // Create is called without a response type, and nothing from its result is returned to
            // the caller.
            await _microServiceClient.Create(
                _baseUrl.Append(uri),
                newScriptConfiguration
            );
        }
        
        public async Task<SeldaFen.Environments.Schedules.ScriptConfigurations.ScriptConfiguration> GetById(Guid scheduleId, Guid appId, Guid scriptId)
        {
            // All three ids are needed because a configuration is addressed by schedule, app and
            // script together; an empty one is refused before the request.
            if (scheduleId == Guid.Empty) throw new ArgumentException(nameof(scheduleId));
            if (appId == Guid.Empty) throw new ArgumentException(nameof(appId));
            if (scriptId == Guid.Empty) throw new ArgumentException(nameof(scriptId));

            var uri = GetByIdUrl(scheduleId, appId, scriptId);
            
            return await _microServiceClient.Get<SeldaFen.Environments.Schedules.ScriptConfigurations.ScriptConfiguration>(
                _baseUrl.Append(uri)
            );
        }
        
        public async Task Update(Guid scheduleId, Guid appId, Guid scriptId, ScriptConfigurationUpdate scriptConfigurationUpdate)
        {
            if (scheduleId == Guid.Empty) throw new ArgumentException(nameof(scheduleId));
            if (appId == Guid.Empty) throw new ArgumentException(nameof(appId));
            if (scriptId == Guid.Empty) throw new ArgumentException(nameof(scriptId));

            // Update uses the same single-item path as GetById and Delete, and the body is
            // forwarded as given.
            var uri = GetByIdUrl(scheduleId, appId, scriptId);

            await _microServiceClient.Update(
                _baseUrl.Append(uri),
                scriptConfigurationUpdate
            );
        }
        
        public async Task Delete(Guid scheduleId, Guid appId, Guid scriptId)
        {
            if (scheduleId == Guid.Empty) throw new ArgumentException(nameof(scheduleId));
            if (appId == Guid.Empty) throw new ArgumentException(nameof(appId));
            if (scriptId == Guid.Empty) throw new ArgumentException(nameof(scriptId));

            var uri = GetByIdUrl(scheduleId, appId, scriptId);

            await _microServiceClient.Delete(
                _baseUrl.Append(uri)
            );
        }
        
        private static string GetBaseUrl(Guid scheduleId)
        {
            return $"/api/schedules/{scheduleId}/configurations";
        }
        
        /// <summary>
        /// Built from GetBaseUrl, so the single-item path always extends the collection path. For
        /// example, schedule s, app a and script c give
        /// /api/schedules/s/configurations/apps/a/scripts/c.
        /// </summary>
        private static string GetByIdUrl(Guid scheduleId, Guid appId, Guid scriptId)
        {
            return $"{GetBaseUrl(scheduleId)}/apps/{appId}/scripts/{scriptId}";
        }
    }
}
