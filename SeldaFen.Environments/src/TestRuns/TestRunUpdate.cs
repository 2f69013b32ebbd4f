/*
 * Input setting a test run's app failure and app performance counts.
 */
using SeldaFen.Environments.TestRuns.Results;

namespace SeldaFen.Environments.TestRuns
{
    public class TestRunUpdate
    {
        public SuccessCounts AppFailureResults { get; set; }
        public SuccessCounts AppPerformanceResults { get; set; }
    }
}
