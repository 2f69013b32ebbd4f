/*
 * Downloads and uploads a script's compiled binary. GetScriptById returns the raw bytes of the
 * file at /api/scripts/{id}. UpdateScript puts new bytes to the same path under the file name
 * script.dll, and appends the validateUnvalidatedScript flag to the URL from a parameter
 * dictionary.
 */
using System;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Applications.Clients.Scripts
{
    public sealed class ScriptsClient : IScriptsClient, IScriptsReadOnlyClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ScriptsClient(
            IMicroServiceClient microServiceClient,
            IApplicationsClientSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        public async Task<byte[]> GetScriptById(Guid scriptId)
        {
            if (scriptId == Guid.Empty) throw new ArgumentException(nameof(scriptId));

            var url = GetScriptUrl(scriptId);

            var response = await _microServiceClient
                .DownloadFile(_baseUrl.Append(url));

            // No decoding is done, unlike the script source content client; the downloaded bytes
            // are returned as they arrive.
            return response.Content;
        }

        public async Task UpdateScript(Guid scriptId, byte[] scriptContent, bool validateUnvalidatedScript)
        {
            if (scriptId == Guid.Empty) throw new ArgumentException(nameof(scriptId));
            if (scriptContent == null) throw new ArgumentNullException(nameof(scriptContent));

            // The request body is the file itself, so the validation flag travels in the URL
            // through this dictionary.
            var parameters = new System.Collections.Generic.Dictionary<string, object>
            {
                { "validateUnvalidatedScript", validateUnvalidatedScript }
            };

            var url = GetScriptUrl(scriptId);

            await _microServiceClient
                .PutFile(
                    _baseUrl.Append(url)
                        .Append(parameters),
                    scriptContent,
                    "script.dll");
        }

        /// <summary>
        /// The same path serves both the download and the upload.
        /// </summary>
        private static string GetScriptUrl(Guid scriptId)
        {
            return $"/api/scripts/{scriptId}";
        }
    }
}
