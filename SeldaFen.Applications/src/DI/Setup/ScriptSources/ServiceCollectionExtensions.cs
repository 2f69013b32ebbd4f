/*
 * Registers the read-only script sources client, then chains the content and error registrations.
 * One call therefore covers all three script source client groups. Script sources themselves get
 * only a read-only interface.
 */
using SeldaFen.Applications.Clients.ScriptSources;
using SeldaFen.Applications.DI.Setup.ScriptSources.Content;
using SeldaFen.Applications.DI.Setup.ScriptSources.Errors;
using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.Applications.DI.Setup.ScriptSources
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddApplicationsClientScriptSourcesDependencies(this IServiceCollection services)
        {
            return services
                .AddSingleton<IScriptSourcesReadOnlyClient, ScriptSourcesReadOnlyClient>()
                .AddApplicationsClientScriptContentDependencies()
                .AddApplicationsClientScriptErrorsDependencies();
        }
    }
}
