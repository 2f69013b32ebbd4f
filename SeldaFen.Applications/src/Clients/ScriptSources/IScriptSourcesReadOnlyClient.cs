/*
 * Finds a script source either through the application it belongs to or by its own id.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.ScriptSources;

namespace SeldaFen.Applications.Clients.ScriptSources
{
    public interface IScriptSourcesReadOnlyClient
    {
        Task<ScriptSource> GetScriptSourceByApplication(Guid applicationId);

        Task<ScriptSource> GetScriptSourceById(Guid scriptSourceId);
    }
}
