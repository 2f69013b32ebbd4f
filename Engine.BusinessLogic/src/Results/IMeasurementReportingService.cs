/*
 * Contract for asynchronously sending an app script execution's measurement result to the server.
 */
using System.Threading.Tasks;
using Engine.ScriptRunner.Results.Values;
using Engine.BusinessLogic.Values;

namespace Engine.BusinessLogic.Results
{
    public interface IMeasurementReportingService
    {
        Task SendResultToServer(AppScriptExecution executionRequest, MeasurementResult results);
    }
}
