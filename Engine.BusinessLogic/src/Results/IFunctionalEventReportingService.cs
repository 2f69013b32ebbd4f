/*
 * Contract for asynchronously reporting functional events about a discovered session. These cover
 * script events, failed login-time and latency measurements, and application errors with output
 * and screenshot bytes. They also cover abandoned app executions and the engine pausing or
 * resuming.
 */
using Engine.BusinessLogic.Values;
using SeldaFen.FunctionalEvents;
using System;
using System.Threading.Tasks;

namespace Engine.BusinessLogic.Results
{
    public interface IFunctionalEventReportingService
    {
        Task ReportScriptEvent(IDiscoveredSession session, AppScriptExecution request, string title, string description);
        Task ReportLoginTimeMeasurementFailedEvent(IDiscoveredSession session, string title, string description);
        Task ReportLatencyMeasurementFailedEvent(IDiscoveredSession session, string title, string description);
        Task ReportApplicationError(IDiscoveredSession session, AppScriptExecution request, string message, string output, byte[] screenshotBytes);
        Task ReportAppExecutionAbandoned(IDiscoveredSession session, AppScriptExecution request, string message);
        /// <summary>
        /// Unlike the other methods, this one takes no session. The description comes from a
        /// generator function, and the test run id is optional, defaulting to null.
        /// </summary>
        Task ReportSessionDiscoveryError(Func<string, string> descriptionGenerator, FunctionalEventTypes functionalEventType, Guid? testRunId = null);
        Task ReportEnginePaused(IDiscoveredSession session);
        Task ReportEngineResumed(IDiscoveredSession session);
    }
}
