/*
 * Reads and updates the parameter list of a script on the Applications service. Both operations
 * build the same /api/scripts/{id}/parameters path and append it to the host, which is captured
 * once from settings at construction. They then hand the request to the shared microservice
 * client: reads go through Get and writes through Update. The class registers under both the full
 * and the read-only interface.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.ScriptParameters;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Applications.Clients.ScriptParameters
{
    public sealed class ScriptParametersClient : IScriptParametersClient,
        IScriptParametersReadOnlyClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ScriptParametersClient(
            IMicroServiceClient microServiceClient,
            IApplicationsClientSettings settings)
        {
            // Only Host is kept from settings, so the null check has to happen here, before it is
            // read.
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }
        
        public async Task<ScriptParameter[]> GetScriptParametersByScript(Guid scriptId)
        {
            // An empty GUID is rejected before any request is made, so an unset identifier never
            // reaches the service.
            if (scriptId == Guid.Empty) throw new ArgumentException(nameof(scriptId));

            var url = GetScriptParametersByScriptUrl(scriptId);

            return await _microServiceClient
                .Get<ScriptParameter[]>(_baseUrl.Append(url));
        }

        public async Task UpdateScriptParameters(
            Guid scriptId,
            ScriptParametersUpdate scriptParametersUpdate)
        {
            if (scriptId == Guid.Empty) throw new ArgumentException(nameof(scriptId));
            if (scriptParametersUpdate == null) throw new ArgumentNullException(nameof(scriptParametersUpdate));

            // This is the same path as the read, so the update targets exactly the resource that
            // GetScriptParametersByScript returns.
            var url = GetScriptParametersByScriptUrl(scriptId);

            await _microServiceClient
                .Update(
                    _baseUrl.Append(url),
                    scriptParametersUpdate);
        }

        /// <summary>
        /// For id X this yields /api/scripts/X/parameters, which is appended to the host.
        /// </summary>
        private static string GetScriptParametersByScriptUrl(Guid scriptId)
        {
            return $"/api/scripts/{scriptId}/parameters";
        }
    }
}
