/*
 * Immutable holder of the five GUIDs that identify one script execution. The constructor takes
 * them in environment, session, execution, app, script order, which differs from the property
 * order.
 */
using System;

namespace ScriptRunner.Runner.Values
{
    public class AppScriptExecution
    {
        public Guid AppId { get; }
        public Guid ScriptId { get; }
        public Guid AppExecutionId { get; }
        public Guid EnvironmentId { get; }
        public Guid SessionId { get; }

        public AppScriptExecution(Guid environmentId, Guid sessionId, Guid appExecutionId, Guid appId, Guid scriptId)
        {
            EnvironmentId = environmentId;
            SessionId = sessionId;
            AppExecutionId = appExecutionId;
            AppId = appId;
            ScriptId = scriptId;
        }
    }
}
