/*
 * Downloads and uploads the text content of a script source. Reads fetch the content as a file and
 * decode its bytes as UTF-8. There are two read paths: /api/scriptSources/{id}/content for valid
 * content, and the same path with /unvalidated appended for unvalidated content. Only unvalidated
 * content can be written; it is sent as a string to a further /asstring sub-path.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Applications.Clients.ScriptSources.Content
{
    public sealed class ScriptSourceContentClient : IScriptSourceContentClient, IScriptSourceContentReadOnlyClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ScriptSourceContentClient(
            IMicroServiceClient microServiceClient,
            IApplicationsClientSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        public async Task<string> GetValidScriptContent(Guid scriptSourceId)
        {
            if (scriptSourceId == Guid.Empty) throw new ArgumentException(nameof(scriptSourceId));

            var url = GetScriptContentBaseUrl(scriptSourceId);

            var file = await _microServiceClient
                .DownloadFile(_baseUrl.Append(url));

            // The file bytes are decoded as UTF-8, so a caller gets text rather than the raw
            // download.
            return Encoding.UTF8.GetString(file.Content);
        }

        public async Task<string> GetUnvalidatedScriptContent(Guid scriptSourceId)
        {
            if (scriptSourceId == Guid.Empty) throw new ArgumentException(nameof(scriptSourceId));

            var url = GetUnvalidatedScriptContentUrl(scriptSourceId);

            var file = await _microServiceClient
                .DownloadFile(_baseUrl.Append(url));

            return Encoding.UTF8.GetString(file.Content);
        }

        public async Task UpdateUnvalidatedScriptContent(Guid scriptSourceId, string scriptSourceContent)
        {
            if (scriptSourceId == Guid.Empty) throw new ArgumentException(nameof(scriptSourceId));

            // For id X the write goes to /api/scriptSources/X/content/unvalidated/asstring, while
            // the matching read uses the same path without /asstring.
            var url = GetUnvalidatedScriptContentUrl(scriptSourceId) + "/asstring";

            await _microServiceClient
                .Update(_baseUrl.Append(url), scriptSourceContent);
        }

        private static string GetScriptContentBaseUrl(Guid scriptSourceId)
        {
            return $"/api/scriptSources/{scriptSourceId}/content";
        }

        /// <summary>
        /// This path is built from GetScriptContentBaseUrl, so both routes change together if the
        /// base route changes.
        /// </summary>
        private static string GetUnvalidatedScriptContentUrl(Guid scriptSourceId)
        {
            return GetScriptContentBaseUrl(scriptSourceId) + "/unvalidated";
        }
    }
}
