/*
 * Declares asynchronously fetching script data selected by application, environment and account
 * identifiers.
 */
using System;
using System.Threading.Tasks;

namespace Engine.ScriptRunner.ScriptsProvider {
    public interface IScriptsProvider {
        Task<ScriptData> GetScript ( Guid applicationId, Guid environmentId, Guid accountId );
    }
}
