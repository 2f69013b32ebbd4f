/*
 * Test run sort keys. EnvironmentName is 1, so Comment becomes 5.
 */
namespace SeldaFen.Environments.TestRuns
{
    public enum TestRunSortKey
    {
        EnvironmentName = 1,
        Created,
        AppFailureResults,
        AppPerformanceResults,
        Comment
    }
}
