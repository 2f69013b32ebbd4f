/*
 * Adds a single write to the parameter-value reads: replacing a script's values in one update.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.ScriptParameters;

namespace SeldaFen.Applications.Clients.ScriptParameters
{
    public interface IScriptParameterValuesClient : IScriptParameterValuesReadOnlyClient
    {
        Task UpdateScriptParameterValues(Guid scriptId, ScriptParameterValuesUpdate scriptParameterValuesUpdate);
    }
}
