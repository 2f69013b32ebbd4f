/*
 * Declares an asynchronous contract that runs a script for one application, environment and
 * account, given an optional end time and environment properties.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Engine.ScriptSandbox.ScriptRunning;

namespace Engine.ScriptRunner.Execution {
    public interface IScriptSandboxRunner {
        Task<ScriptResult> RunScript ( Guid appId, Guid environmentId, Guid accountId, DateTime? endTime, Dictionary<string, string> environmentProperties );
    }
}
