/*
 * Returns a script's parameter values in three ways: those configured for one environment and
 * account, every configured value, or the run-time values for one environment and account.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.ScriptParameters;

namespace SeldaFen.Applications.Clients.ScriptParameters
{
    public interface IScriptParameterValuesReadOnlyClient
    {
        Task<ParameterValue[]> GetConfiguredScriptParameterValuesByScript(Guid scriptId, Guid environmentId,
            Guid accountId);
        Task<ParameterValue[]> GetAllConfiguredScriptParameterValuesByScript(Guid scriptId);
        Task<ParameterValue[]> GetRunTimeScriptParameterValuesByScript(Guid scriptId, Guid environmentId, Guid accountId);
    }
}
