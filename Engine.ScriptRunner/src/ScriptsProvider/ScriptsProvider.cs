/*
 * Provider variant that gets the script assembly as ready-made bytes from the scripts client.
 * Looking up the application, driver and parameters, and caching, are left to ScriptsProviderBase.
 */
using SeldaFen.Applications.Clients.ScriptParameters;
using SeldaFen.Applications.Clients.Scripts;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Engine.ScriptRunner.ScriptsProvider
{
    public class ScriptsProvider : ScriptsProviderBase
    {
        private readonly SeldaFen.Applications.Clients.Scripts.IScriptsClient _scriptClient;

        public ScriptsProvider(SeldaFen.Applications.Clients.Applications.IApplicationsClient applicationsClient, IScriptParameterValuesReadOnlyClient parameterValuesClient, ISeleniumDriverProvider seleniumDriverProvider, ILogger<ScriptsProvider> logger, SeldaFen.Applications.Clients.Scripts.IScriptsClient scriptClient) : base(applicationsClient, parameterValuesClient, seleniumDriverProvider, logger)
        {
            _scriptClient = scriptClient;
        }

        protected override async Task<byte[]> GetScriptAssembly(Guid applicationId)
        {
            // The application id is passed straight to GetScriptById as the script id.
            return await _scriptClient.GetScriptById(applicationId);
        }
    }
}
