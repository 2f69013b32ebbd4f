namespace Engine.Resources
{
    /// <summary>
    /// Builds the log and error texts used around script execution. The class holds no fields, so
    /// each method depends only on its arguments, and the one instance kept by TextResources serves
    /// every caller. Every text goes through string.Format. That call applies the current culture
    /// to numbers and dates, and writes a null argument as an empty string.
    /// </summary>
    public class Execution
    {
        #region Text resources

        #region Method RunningScriptsForApplication

        /// <summary>
        /// Running script for application {0}: {1}
        /// </summary>
        public string RunningScriptsForApplication(object param0, object param1)
        {
            // Arguments are placed in order. A null application still yields "Running script for
            // application : " followed by the script text.
            return string.Format("Running script for application {0}: {1}", param0, param1);
        }

        #endregion

        #region Method ScriptLog

        /// <summary>
        /// SCRIPT LOG: {0}
        /// </summary>
        public string ScriptLog(object param0)
        {
            // The upper-case "SCRIPT LOG:" prefix marks output that comes from the script, so it
            // stands apart from engine messages in the same log.
            return string.Format("SCRIPT LOG: {0}", param0);
        }

        #endregion

        #region Method ScriptError

        /// <summary>
        /// SCRIPT ERROR: {0}
        /// </summary>
        public string ScriptError(object param0)
        {
            return string.Format("SCRIPT ERROR: {0}", param0);
        }

        #endregion

        #region Method WaitingForTaskQueueToComplete
        /// <summary>
        /// The script results monitor is waiting for all tasks to complete
        /// </summary>
        public string WaitingForTaskQueueToComplete()
        {
            // This text has no placeholder, but string.Format still parses it. A literal brace
            // added later must be doubled as "{{" or "}}", or the call throws FormatException. The
            // same applies to every fixed text in these classes.
            return string.Format("The script results monitor is waiting for all tasks to complete");
        }

        #endregion

        #region Method WaitingForResultsToBeProcessed
        /// <summary>
        /// The script result monitor timed out while waiting for all results to be processed
        /// </summary>
        public string WaitingForResultsToBeProcessed()
        {
            return string.Format("The script result monitor timed out while waiting for all results to be processed");
        }

        #endregion

        #region Method WaitingForScriptRunner

        /// <summary>
        /// An error occurred while waiting for the script runner: {0}
        /// </summary>
        public string WaitingForScriptRunner(object param0)
        {
            return string.Format("An error occurred while waiting for the script runner: {0}", param0);
        }

        #endregion

        #region Method CleaningUpScriptRunnerError

        /// <summary>
        /// An error occurred while cleaning up after the script runner: {0}
        /// </summary>
        public string CleaningUpScriptRunnerError(object param0)
        {
            return string.Format("An error occurred while cleaning up after the script runner: {0}", param0);
        }

        #endregion

        #region Method ScriptRunnerReportedAnError

        /// <summary>
        /// The script runner reported an error: {0}
        /// </summary>
        public string ScriptRunnerReportedAnError(object param0)
        {
            return string.Format("The script runner reported an error: {0}", param0);
        }

        #endregion

        #region  Method Process

        /// <summary>
        /// process
        /// </summary>
        public string Process()
        {
            // Returns the bare lowercase word with no prefix or placeholder. Anything that
            // compares against it needs the exact spelling and case. Measurement, WaitCommand,
            // Event and Error below follow the same pattern.
            return string.Format("process");
        }

        #endregion

        #region  Method Measurement

        /// <summary>
        /// measurement
        /// </summary>
        public string Measurement()
        {
            return string.Format("measurement");
        }

        #endregion

        #region  Method WaitCommand

        /// <summary>
        /// waitcommand
        /// </summary>
        public string WaitCommand()
        {
            return string.Format("waitcommand");
        }
        #endregion

        #region  Method Event

        /// <summary>
        /// event
        /// </summary>
        public string Event()
        {
            return string.Format("event");
        }

        #endregion

        #region  Method Error

        /// <summary>
        /// error
        /// </summary>
        public string Error()
        {
            return string.Format("error");
        }



        #endregion

        #region Method ReceivedWaitCommandContent

        /// <summary>
        /// RESULT MONITOR: Received waitcommand content: {0}
        /// </summary>
        public string ReceivedWaitCommandContent(object param0)
        {
            // The five Received...Content texts share the "RESULT MONITOR:" prefix. Keep it
            // identical in all of them so one search finds them all.
            return string.Format("RESULT MONITOR: Received waitcommand content: {0}", param0);
        }

        #endregion

        #region Method ReceivedProcessContent

        /// <summary>
        /// RESULT MONITOR: Received process content: {0}
        /// </summary>
        public string ReceivedProcessContent(object param0)
        {
            return string.Format("RESULT MONITOR: Received process content: {0}", param0);
        }

        #endregion

        #region Method ReceivedMeasurementContent

        /// <summary>
        /// RESULT MONITOR: Received measurement content: {0}
        /// </summary>
        public string ReceivedMeasurementContent(object param0)
        {
            return string.Format("RESULT MONITOR: Received measurement content: {0}", param0);
        }

        #endregion

        #region Method ReceivedEventContent

        /// <summary>
        /// RESULT MONITOR: Received event content: {0}
        /// </summary>
        public string ReceivedEventContent(object param0)
        {
            return string.Format("RESULT MONITOR: Received event content: {0}", param0);
        }

        #endregion

        #region Method ReceivedErrorContent

        /// <summary>
        /// RESULT MONITOR: Received error content: {0}
        /// </summary>
        public string ReceivedErrorContent(object param0)
        {
            return string.Format("RESULT MONITOR: Received error content: {0}", param0);
        }

        #endregion

        #region Method ReadingResultsError

        /// <summary>
        /// Error while reading results file {0}: {1}
        /// </summary>
        public string ReadingResultsError(object param0, object param1)
        {
            // {0} is the results file and {1} the error. An exception passed as {1} is written
            // through its ToString, which includes the type, the message and the stack trace.
            return string.Format("Error while reading results file {0}: {1}", param0, param1);
        }

        #endregion

        #region Method ProcessingResultsError

        /// <summary>
        /// An error occured while processing the results: {0}
        /// </summary>
        public string ProcessingResultsError(object param0)
        {
            return string.Format("An error occured while processing the results: {0}", param0);
        }

        #endregion

        #region Method CopyingScreenShotToLogError

        /// <summary>
        /// Error while copying screen-shot to log: {0}
        /// </summary>
        public string CopyingScreenShotToLogError(object param0)
        {
            return string.Format("Error while copying screen-shot to log: {0}", param0);
        }

        #endregion

        #region Method StartScriptRunnerError

        /// <summary>
        /// The script runner could not be started: {0}
        /// </summary>
        public string StartScriptRunnerError(object param0)
        {
            return string.Format("The script runner could not be started: {0}", param0);
        }

        #endregion

        #region Method WaitingForScriptRunnerToExit

        /// <summary>
        /// Error while waiting for script runner to exit: {0}
        /// </summary>
        public string WaitingForScriptRunnerToExit(object param0)
        {
            return string.Format("Error while waiting for script runner to exit: {0}", param0);
        }

        #endregion

        #region Method ScriptEndedWithUnexpectedError

        /// <summary>
        /// The script ended with an unexpected error
        /// </summary>
        public string ScriptEndedWithUnexpectedError()
        {
            return string.Format("The script ended with an unexpected error");
        }

        #endregion

        #region Method ScriptBecameUnresponsive

        /// <summary>
        /// The script became unresponsive
        /// </summary>
        public string ScriptBecameUnresponsive()
        {
            return string.Format("The script became unresponsive");
        }

        #endregion

        #region Method ScriptRunnerBecameUnresponsive

        /// <summary>
        /// The script runner became unresponsive
        /// </summary>
        public string ScriptRunnerBecameUnresponsive()
        {
            return string.Format("The script runner became unresponsive");
        }

        #endregion

        #region Method ProcessRunningAfterScriptEndedWithTermination

        /// <summary>
        /// Process {0} was still running after the script ended and was terminated.
        /// </summary>
        public string ProcessRunningAfterScriptEndedWithTermination(object param0)
        {
            // This text differs from the next one only in its ending. Choose by the outcome of the
            // termination attempt. {0} is written as given, so pass the identifier or name that
            // should appear in the log.
            return string.Format("Process {0} was still running after the script ended and was terminated.", param0);
        }

        #endregion

        #region Method ProcessRunningAfterScriptEndedWithoutTermination

        /// <summary>
        /// Process {0} was still running after the script ended and could not be terminated.
        /// </summary>
        public string ProcessRunningAfterScriptEndedWithoutTermination(object param0)
        {
            return string.Format("Process {0} was still running after the script ended and could not be terminated.", param0);
        }

        #endregion

        #region Method StartingScriptRunner

        /// <summary>
        /// Starting script runner{0}
        /// </summary>
        public string StartingScriptRunner(object param0)
        {
            // No space sits between "runner" and {0}, so the caller supplies any separator. An
            // empty or null argument gives just "Starting script runner".
            return string.Format("Starting script runner{0}", param0);
        }

        #endregion

        #region Method RunnerExitedWithResult

        /// <summary>
        /// The runner exited with result {0}
        /// </summary>
        public string RunnerExitedWithResult(object param0)
        {
            // {0} is formatted with the current culture. An integer exit code such as -1 appears
            // as "The runner exited with result -1".
            return string.Format("The runner exited with result {0}", param0);
        }
        #endregion

        #region Method UnableToDetermineEngineLocation

        /// <summary>
        /// Unable to determine Engine location
        /// </summary>
        public string UnableToDetermineEngineLocation()
        {
            return string.Format("Unable to determine Engine location");
        }

        #endregion

        #region Method UnexpectedErrorRunningScript

        /// <summary>
        /// Unexpected error while running the script.
        /// </summary>
        public string UnexpectedErrorRunningScript()
        {
            return string.Format("Unexpected error while running the script.");
        }

        #endregion

        #region Method ExecutableWasNotFound

        /// <summary>
        /// {0} was not found
        /// </summary>
        public string ExecutableWasNotFound(object param0)
        {
            return string.Format("{0} was not found", param0);
        }

        #endregion

        #region Method EnginePaused

        /// <summary>
        /// Engine is paused using the pause button, waiting for resume command...
        /// </summary>
        public string EnginePaused()
        {
            return string.Format("Engine is paused using the pause button, waiting for resume command...");
        }

        #endregion

        #region Method EngineResumed

        /// <summary>
        /// Engine execution is resumed
        /// </summary>
        public string EngineResumed()
        {
            return string.Format("Engine execution is resumed");
        }

        #endregion

        #endregion
    }
}
