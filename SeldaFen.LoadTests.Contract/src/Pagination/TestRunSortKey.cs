/*
 * Fields a test-run list can be ordered by; GetList routes send the member name.
 */
namespace SeldaFen.LoadTests.Contract.Pagination
{
    public enum TestRunSortKey
    {
        EnvironmentName = 1,
        Started = 2,
        LoginSuccessCount = 3,
        AppExecutionSuccessCount = 4,
        EngineSuccessCount = 5,
        Comment = 6
    }
}
