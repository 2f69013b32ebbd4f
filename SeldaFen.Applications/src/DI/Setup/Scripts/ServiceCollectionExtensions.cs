/*
 * Registers the script, script parameter and script parameter value clients as singletons, each
 * under its read-only and its full interface. Because each interface has its own registration of
 * the class, the two interfaces resolve to distinct instances.
 */
using SeldaFen.Applications.Clients.ScriptParameters;
using SeldaFen.Applications.Clients.Scripts;
using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.Applications.DI.Setup.Scripts
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddApplicationsClientScriptsDependencies(this IServiceCollection services)
        {
            return services
                .AddSingleton<IScriptsReadOnlyClient, ScriptsClient>()
                .AddSingleton<IScriptsClient, ScriptsClient>()
                .AddSingleton<IScriptParametersReadOnlyClient, ScriptParametersClient>()
                .AddSingleton<IScriptParametersClient, ScriptParametersClient>()
                .AddSingleton<IScriptParameterValuesReadOnlyClient, ScriptParameterValuesClient>()
                .AddSingleton<IScriptParameterValuesClient, ScriptParameterValuesClient>();
        }
    }
}
