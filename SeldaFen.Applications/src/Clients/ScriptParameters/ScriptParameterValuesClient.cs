/*
 * Fetches and updates a script's parameter values through the injected IMicroServiceClient, all
 * under /api/scripts/{scriptId}/parameterValues. The three reads differ only in suffix and query.
 * The first gets configured values for one environment and account, the second gets every
 * configured value through "/all", and the third gets run-time values through "/runTime". The
 * update writes to the bare path with no query.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.ScriptParameters;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Applications.Clients.ScriptParameters
{
    public sealed class ScriptParameterValuesClient : IScriptParameterValuesClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ScriptParameterValuesClient(IMicroServiceClient microServiceClient, IApplicationsClientSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        /// <summary>
        /// Only the script id is checked. The environment and account ids go into the query as
        /// given, even when empty, for example
        /// /api/scripts/S/parameterValues?EnvironmentId=E&amp;AccountId=C.
        /// </summary>
        public async Task<ParameterValue[]> GetConfiguredScriptParameterValuesByScript(Guid scriptId, Guid environmentId, Guid accountId)
        {
            if (scriptId == Guid.Empty) throw new ArgumentException(nameof(scriptId));
            var url = GetScriptParameterValuesByScriptUrl(scriptId);
            var urlWithQueryParameters = $"{url}?EnvironmentId={environmentId}&AccountId={accountId}";
            return await _microServiceClient.Get<ParameterValue[]>(_baseUrl.Append(urlWithQueryParameters));
        }

        public async Task<ParameterValue[]> GetAllConfiguredScriptParameterValuesByScript(Guid scriptId)
        {
            if (scriptId == Guid.Empty) throw new ArgumentException(nameof(scriptId));
            var url = GetScriptParameterValuesByScriptUrl(scriptId) + "/all";
            return await _microServiceClient.Get<ParameterValue[]>(_baseUrl.Append(url));
        }

        /// <summary>
        /// Requires both the script and environment ids but lets the account id through unchecked.
        /// The result comes from
        /// /api/scripts/S/parameterValues/runTime?EnvironmentId=E&amp;AccountId=C.
        /// </summary>
        public async Task<ParameterValue[]> GetRunTimeScriptParameterValuesByScript(Guid scriptId, Guid environmentId, Guid accountId)
        {
            if (scriptId == Guid.Empty) throw new ArgumentException(nameof(scriptId));
            if (environmentId == Guid.Empty) throw new ArgumentException(nameof(environmentId));
                
            var url = GetScriptParameterValuesByScriptUrl(scriptId);
            var urlWithQueryParameters = $"{url}/runTime?EnvironmentId={environmentId}&AccountId={accountId}";
            return await _microServiceClient.Get<ParameterValue[]>(_baseUrl.Append(urlWithQueryParameters));
        }

        /// <summary>
        /// Sends the update to the bare path with no environment or account in the URL, so the call
        /// names neither of them itself.
        /// </summary>
        public async Task UpdateScriptParameterValues(Guid scriptId, ScriptParameterValuesUpdate scriptParameterValuesUpdate)
        {
            if (scriptId == Guid.Empty) throw new ArgumentException(nameof(scriptId));
            if (scriptParameterValuesUpdate == null) throw new ArgumentNullException(nameof(scriptParameterValuesUpdate));
            var url = GetScriptParameterValuesByScriptUrl(scriptId);
            await _microServiceClient.Update(_baseUrl.Append(url), scriptParameterValuesUpdate);
        }

        private static string GetScriptParameterValuesByScriptUrl(Guid scriptId)
        {
            return $"/api/scripts/{scriptId}/parameterValues";
        }
    }
}
