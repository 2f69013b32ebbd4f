/*
 * Contract for reporting script results: execution errors, events, named measurements, new
 * processes with a kill-on-exit flag, and wait commands.
 */
namespace ScriptRunner.Runner.Services
{
    public interface IResultsReportingService
    {
        void ReportExecutionError(string error);

        void ReportNewEvent(string title, string description);

        void ReportNewMeasurement(string name, long value);

        void ReportNewProcess(int processId, string processName, bool forceKillOnExit);

        void ReportWaitCommand(double secondsToWait, string waitingText);
    }
}
