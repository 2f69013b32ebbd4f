/*
 * Test run event kinds numbered 1 to 5, so the default zero names none.
 */
namespace SeldaFen.Environments.TestRuns
{
    public enum TestRunEvents
    {
        TestRunEnded = 1,
        ReportGenerated = 2,
        UserCancellation = 3,
        InternalError = 4,
        TestRunTimedOut = 5
    }
}
