/*
 * Registers the script source content client under its read-only and full interfaces as separate
 * singletons; the script sources setup calls this method.
 */
using SeldaFen.Applications.Clients.ScriptSources.Content;
using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.Applications.DI.Setup.ScriptSources.Content
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddApplicationsClientScriptContentDependencies(this IServiceCollection services)
        {
            return services
                .AddSingleton<IScriptSourceContentReadOnlyClient, ScriptSourceContentClient>()
                .AddSingleton<IScriptSourceContentClient, ScriptSourceContentClient>();
        }
    }
}
