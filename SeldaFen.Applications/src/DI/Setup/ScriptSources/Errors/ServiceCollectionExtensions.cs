/*
 * Registers the script errors client as two singletons, one for the full interface and one for the
 * read-only interface; the script sources setup calls this method.
 */
using SeldaFen.Applications.Clients.ScriptSources.Errors;
using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.Applications.DI.Setup.ScriptSources.Errors
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddApplicationsClientScriptErrorsDependencies(this IServiceCollection services)
        {
            return services
                .AddSingleton<IScriptErrorsClient, ScriptErrorsClient>()
                .AddSingleton<IScriptErrorsReadOnlyClient, ScriptErrorsClient>();
        }
    }
}
