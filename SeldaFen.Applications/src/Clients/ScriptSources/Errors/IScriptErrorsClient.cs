/*
 * Adds recording errors against a script source; only the creation response comes back, not the
 * stored errors.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.ScriptSources.Errors;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Applications.Clients.ScriptSources.Errors
{
    public interface IScriptErrorsClient : IScriptErrorsReadOnlyClient
    {
        Task<IHttpCreationResponse> CreateScriptErrors(Guid scriptSourceId, NewScriptSourceErrors newScriptSourceErrors);
    }
}
