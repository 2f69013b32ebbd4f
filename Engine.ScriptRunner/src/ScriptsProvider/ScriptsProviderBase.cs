/*
 * Fetches and caches everything needed to run a script for one application, environment and
 * account combination. GetScript looks up the tuple key and on a miss calls DownloadScript, which
 * loads the application and, for non-Windows types, replaces its command line with a downloaded
 * driver folder. DownloadScript then gets assembly bytes through the subclass's GetScriptAssembly,
 * fetches runtime parameter values and stores the result. Any exception along the way leaves the
 * cache unchanged.
 */
using Engine.Resources;
using SeldaFen.Applications.Applications;
using SeldaFen.Applications.Clients.Applications;
using SeldaFen.Applications.Clients.ScriptParameters;
using SeldaFen.Applications.ScriptParameters;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Engine.ScriptRunner.ScriptsProvider
{
    /// <summary>
    /// Fetches script data and caches it per application, environment and account id. Entries have no expiry and live as
    /// long as the provider.
    /// </summary>
    public abstract class ScriptsProviderBase : IScriptsProvider
    {
        private readonly IApplicationsClient _applicationsClient;
        private readonly IScriptParameterValuesReadOnlyClient _parameterValuesClient;
        private readonly ISeleniumDriverProvider _seleniumDriverProvider;
        private readonly ILogger<ScriptsProviderBase> _logger;

        /// <summary>
        /// Value-tuple keys compare by all three Guids, so changing any one id is a separate entry.
        /// </summary>
        private readonly IDictionary<(Guid, Guid, Guid), ScriptData> _scripts = new Dictionary<(Guid, Guid, Guid), ScriptData>();

        protected ScriptsProviderBase(IApplicationsClient applicationsClient, IScriptParameterValuesReadOnlyClient parameterValuesClient, ISeleniumDriverProvider seleniumDriverProvider, 
            ILogger<ScriptsProviderBase> logger)
        {
            if (applicationsClient == null)
            {
                throw new ArgumentNullException(nameof(applicationsClient));
            }

            if (parameterValuesClient == null)
            {
                throw new ArgumentNullException(nameof(parameterValuesClient));
            }

            if (seleniumDriverProvider == null)
            {
                throw new ArgumentNullException(nameof(seleniumDriverProvider));
            }

            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _applicationsClient = applicationsClient;
            _parameterValuesClient = parameterValuesClient;
            _seleniumDriverProvider = seleniumDriverProvider;
            _logger = logger;
        }

        /// <summary>
        /// The cache key is the application, environment and account id together, so each
        /// combination gets its own parameter values.
        /// </summary>
        public async Task<ScriptData> GetScript(Guid applicationId, Guid environmentId, Guid accountId)
        {
            var key = (applicationId, environmentId, accountId);
            // A failed download adds nothing, so the next call for the same key retries from
            // scratch.
            if (!_scripts.ContainsKey(key))
            {
                await DownloadScript(applicationId, environmentId, accountId);
            }

            // Read back from the dictionary because DownloadScript stores its result rather than
            // returning it.
            return _scripts[key];
        }

        /// <summary>
        /// Subclasses supply only the assembly bytes, and receive just the application id.
        /// </summary>
        protected abstract Task<byte[]> GetScriptAssembly(Guid applicationId);

        private async Task DownloadScript(Guid applicationId, Guid environmentId, Guid accountId)
        {
            var application = await _applicationsClient.GetApplicationById(applicationId);

            // For browser applications, CommandLine now holds the local driver folder path, which
            // later becomes ScriptSettings.CommandLine.
            if (application.ApplicationType != ApplicationTypes.Windows)
            {
                application.CommandLine = await _seleniumDriverProvider.DownloadDriver(application.ApplicationType);
            }

            var content = await GetScriptAssembly(applicationId);
            
            ParameterValue[] parameterValues = await _parameterValuesClient.GetRunTimeScriptParameterValuesByScript(applicationId, environmentId, accountId);

            _logger.LogTrace(TextResources.ScriptsProvider.DownloadedApplicationAndScript(application.Name));

            // Add rather than indexer assignment, so an entry already present for this key would
            // throw.
            _scripts.Add((applicationId, environmentId, accountId), new ScriptData(application, content, parameterValues));
        }
    }
}
