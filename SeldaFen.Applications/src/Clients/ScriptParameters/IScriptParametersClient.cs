/*
 * Adds replacing a script's parameter definitions to the read contract, keyed by script id.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.ScriptParameters;

namespace SeldaFen.Applications.Clients.ScriptParameters
{
    public interface IScriptParametersClient : IScriptParametersReadOnlyClient
    {
        Task UpdateScriptParameters(Guid scriptId, ScriptParametersUpdate scriptParametersUpdate);
    }
}
