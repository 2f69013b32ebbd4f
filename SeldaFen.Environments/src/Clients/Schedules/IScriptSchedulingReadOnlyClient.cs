/*
 * Read-only contract for the script schedulings of one script, with an overload that also takes an
 * includeDisabledScripts flag.
 */
using SeldaFen.Environments.Schedules.ScriptScheduling;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Schedules
{
    public interface IScriptSchedulingReadOnlyClient
    {
        Task<ScriptScheduling[]> GetScriptSchedulingsByScript(Guid scriptId);
        Task<ScriptScheduling[]> GetScriptSchedulingsByScript(Guid scriptId, bool includeDisabledScripts);
    }
}
