/*
 * Test run states numbered 1 to 3, so zero is not a named state.
 */
namespace SeldaFen.Environments.TestRuns
{
    public enum TestState
    {
        Created = 1,
        TestRunEnded = 2,
        Completed = 3
    }
}
