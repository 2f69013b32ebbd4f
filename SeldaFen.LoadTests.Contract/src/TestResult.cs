/*
 * Outcome values for TestRun.Result; numbering starts at 1.
 */
namespace SeldaFen.LoadTests.Contract
{
    public enum TestResult
    {
        Completed = 1,
        Aborted = 2,
        Abandoned = 3
    }
}
