/*
 * Read-only lookup of script sources, either through the owning application or by the script
 * source's own id. The host is captured from settings at construction. Each method rejects an
 * empty id, builds the matching path and returns the ScriptSource that the microservice client's
 * Get deserializes.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.ScriptSources;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Applications.Clients.ScriptSources
{
    public sealed class ScriptSourcesReadOnlyClient : IScriptSourcesReadOnlyClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ScriptSourcesReadOnlyClient(
            IMicroServiceClient microServiceClient,
            IApplicationsClientSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        public async Task<ScriptSource> GetScriptSourceByApplication(Guid applicationId)
        {
            if (applicationId == Guid.Empty) throw new ArgumentException(nameof(applicationId));

            // This route is nested under the application, and it yields a single ScriptSource
            // rather than an array.
            var url = GetScriptSourceByApplicationUrl(applicationId);

            return await _microServiceClient
                .Get<ScriptSource>(_baseUrl.Append(url));
        }

        public async Task<ScriptSource> GetScriptSourceById(Guid scriptSourceId)
        {
            if (scriptSourceId == Guid.Empty) throw new ArgumentException(nameof(scriptSourceId));

            var url = GetScriptSourceUrl(scriptSourceId);

            return await _microServiceClient
                .Get<ScriptSource>(_baseUrl.Append(url));
        }

        /// <summary>
        /// For id X this yields /api/scriptSources/X, the direct address of one script source.
        /// </summary>
        private static string GetScriptSourceUrl(Guid scriptSourceId)
        {
            return $"/api/scriptSources/{scriptSourceId}";
        }

        /// <summary>
        /// For application id A this yields /api/applications/A/scriptSources.
        /// </summary>
        private static string GetScriptSourceByApplicationUrl(Guid applicationId)
        {
            return $"/api/applications/{applicationId}/scriptSources";
        }
    }
}
