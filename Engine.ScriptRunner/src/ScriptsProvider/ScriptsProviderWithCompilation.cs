/*
 * Provider variant that fetches script source text by application id, compiles it with the
 * injected compiler and hands the bytes to ScriptsProviderBase for caching. A failed compilation
 * throws, so nothing is cached, and RunScript reports the run as EndedWithErrors.
 */
using SeldaFen.Applications.Clients.ScriptParameters;
using SeldaFen.Applications.Clients.ScriptSources.Content;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Engine.ScriptRunner.ScriptsProvider
{
    public class ScriptsProviderWithCompilation : ScriptsProviderBase
    {
        private readonly IScriptCompiler _scriptCompiler;
        private readonly IScriptSourceContentReadOnlyClient _scriptSourcesClient;

        public ScriptsProviderWithCompilation(SeldaFen.Applications.Clients.Applications.IApplicationsClient applicationsClient, IScriptParameterValuesReadOnlyClient parameterValuesClient, 
            ISeleniumDriverProvider seleniumDriverProvider, ILogger<ScriptsProviderWithCompilation> logger, IScriptCompiler scriptCompiler, 
            IScriptSourceContentReadOnlyClient scriptSourcesClient) : base(applicationsClient, parameterValuesClient, seleniumDriverProvider, logger)
        {
            if (scriptCompiler == null)
            {
                throw new ArgumentNullException(nameof(scriptCompiler));
            }

            if (scriptSourcesClient == null)
            {
                throw new ArgumentNullException(nameof(scriptSourcesClient));
            }

            _scriptCompiler = scriptCompiler;
            _scriptSourcesClient = scriptSourcesClient;
        }

        protected override async Task<byte[]> GetScriptAssembly(Guid applicationId)
        {
            // Only the application id selects the source; environment and account have no effect
            // on what is compiled.
            var scriptContent = await _scriptSourcesClient.GetValidScriptContent(applicationId);

            // get the script from the script source, compile it and return the byte array
            var (errors, scriptAssemblyBytes) = _scriptCompiler.GenerateAssemblyBytes(scriptContent);
            
            // ScriptCompiler fills the list only when emit fails, so this check matches a failed
            // compile; the diagnostic text is not copied into the message.
            if (errors.Any())
            {
                throw new Exception("Script cannot be compiled");
            }

            return scriptAssemblyBytes;
        }
    }
}
