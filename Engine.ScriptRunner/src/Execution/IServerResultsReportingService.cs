/*
 * Extends results reporting with a call taking an optional end time before a script starts, an
 * asynchronous call after it ends, and an unresponsiveness flag.
 */
using System;
using System.Threading.Tasks;
using Engine.ScriptSandbox.Services;

namespace Engine.ScriptRunner.Execution {
    public interface IServerResultsReportingService : IResultsReportingService {
        void BeforeScriptStart ( DateTime? endTime );
        Task AfterScriptEnd ();
        bool ScriptIsUnResponsive { get; }
    }
}
