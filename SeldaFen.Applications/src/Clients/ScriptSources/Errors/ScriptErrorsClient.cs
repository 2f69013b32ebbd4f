/*
 * Lists and adds error entries for a script source. Both calls share the
 * /api/scriptSources/{id}/errors path on the host captured from settings at construction. Reading
 * uses Get and returns an array of ScriptSourceError. Writing sends a NewScriptSourceErrors batch
 * through Create and returns the creation response it gets back.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.ScriptSources.Errors;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Applications.Clients.ScriptSources.Errors
{
    public sealed class ScriptErrorsClient : IScriptErrorsClient, IScriptErrorsReadOnlyClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ScriptErrorsClient(
            IMicroServiceClient microServiceClient,
            IApplicationsClientSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        public async Task<ScriptSourceError[]> GetScriptSourceErrorsByScript(Guid scriptSourceId)
        {
            // An empty id is refused before any request is built.
            if (scriptSourceId == Guid.Empty) throw new ArgumentException(nameof(scriptSourceId));

            var url = GetScriptErrorsByScriptUrl(scriptSourceId);

            return await _microServiceClient
                .Get<ScriptSourceError[]>(_baseUrl.Append(url));
        }

        /// <summary>
        /// Several error strings go out in a single call, and the microservice client's creation
        /// response is returned unchanged.
        /// </summary>
        public async Task<IHttpCreationResponse> CreateScriptErrors(
            Guid scriptSourceId,
            NewScriptSourceErrors newScriptSourceErrors)
        {
            if (scriptSourceId == Guid.Empty) throw new ArgumentException(nameof(scriptSourceId));
            // Both the id and the payload are checked before the URL is built, so a bad argument
            // causes no request.
            if (newScriptSourceErrors == null) throw new ArgumentNullException(nameof(newScriptSourceErrors));

            var url = GetScriptErrorsByScriptUrl(scriptSourceId);

            return await _microServiceClient
                .Create(_baseUrl.Append(url), newScriptSourceErrors);
        }

        /// <summary>
        /// For id X this yields /api/scriptSources/X/errors, which is used for both listing and
        /// creating.
        /// </summary>
        private static string GetScriptErrorsByScriptUrl(Guid scriptSourceId)
        {
            return $"/api/scriptSources/{scriptSourceId}/errors";
        }
    }
}
