/*
 * Looks up the schedulings of a script by reading the script's schedules path on the configured
 * host through the shared microservice client; it offers no write operations. The two overloads
 * hit the same path and differ only in whether an includeDisabledScripts query entry is sent.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Schedules.ScriptScheduling;

namespace SeldaFen.Environments.Clients.Schedules
{
    public class ScriptSchedulingReadOnlyClient: IScriptSchedulingReadOnlyClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;
        
        public ScriptSchedulingReadOnlyClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }
        
        /// <summary>
        /// Passes null as the query parameters, so the request carries no includeDisabledScripts
        /// entry at all; this differs from calling the overload below with false.
        /// </summary>
        public async Task<SeldaFen.Environments.Schedules.ScriptScheduling.ScriptScheduling[]> GetScriptSchedulingsByScript(Guid scriptId)
        {
            if (scriptId == Guid.Empty) throw new ArgumentException(nameof(scriptId));

            var scheduleUri = GetBaseUrl(scriptId);
            
            return await _microServiceClient.Get<SeldaFen.Environments.Schedules.ScriptScheduling.ScriptScheduling[]>(
                _baseUrl.Append(scheduleUri), 
                null
            );
        }

        public async Task<SeldaFen.Environments.Schedules.ScriptScheduling.ScriptScheduling[]> GetScriptSchedulingsByScript(Guid scriptId,
            bool includeDisabledScripts)
        {
            // Equals(Guid.Empty) performs the same test as the == check in the other overload.
            if (scriptId.Equals(Guid.Empty)) throw new ArgumentException(nameof(scriptId));
            
            // A single entry; true and false are both sent explicitly.
            var queryParams = new Dictionary<string, object>
            {
                { "includeDisabledScripts", includeDisabledScripts}
            };
            
            var scheduleUri = GetBaseUrl(scriptId);

            return await _microServiceClient.Get<SeldaFen.Environments.Schedules.ScriptScheduling.ScriptScheduling[]>(
                _baseUrl.Append(scheduleUri), 
                queryParams
            );
        }

        /// <summary>
        /// Addressed from the script side: for example, script c gives /api/scripts/c/schedules.
        /// </summary>
        private static string GetBaseUrl(Guid scriptId)
        {
            return $"/api/scripts/{scriptId}/schedules";
        }
    }
}
