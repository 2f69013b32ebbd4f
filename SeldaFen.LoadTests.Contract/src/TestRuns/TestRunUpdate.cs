/*
 * Values passed to ITestRunService.UpdateResults, with the same names and types as the matching
 * TestRun properties.
 */
using SeldaFen.LoadTests.Contract.Results;

namespace SeldaFen.LoadTests.Contract.TestRuns
{
    public class TestRunUpdate
    {
        public int ActiveSessionCount { get; set; }
        public SuccessCounts LoginCounts { get; set; }
        public SuccessCounts EngineCounts { get; set; }
        public SuccessCounts AppExecutionCounts { get; set; }
    }
}
