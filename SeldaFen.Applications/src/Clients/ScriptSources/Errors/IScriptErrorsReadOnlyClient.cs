/*
 * Lists the recorded errors for one script source, looked up by its id.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.ScriptSources.Errors;

namespace SeldaFen.Applications.Clients.ScriptSources.Errors
{
    public interface IScriptErrorsReadOnlyClient
    {
        Task<ScriptSourceError[]> GetScriptSourceErrorsByScript(Guid scriptSourceId);
    }
}
