/*
 * Lists the parameter definitions of one script, looked up by its id.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.ScriptParameters;

namespace SeldaFen.Applications.Clients.ScriptParameters
{
    public interface IScriptParametersReadOnlyClient
    {
        Task<ScriptParameter[]> GetScriptParametersByScript(Guid scriptId);
    }
}
