/*
 * Test run outcomes, numbered from 1, so zero names no outcome.
 */
namespace SeldaFen.Environments.TestRuns
{
    public enum TestResult
    {
        Successful = 1,
        InternalError = 2,
        Cancelled = 3
    }
}
