/*
 * Event kinds a test run receives, carried by NewTestRunEvent, TestRunEvent and
 * TestRunStateMessage.
 */
namespace SeldaFen.LoadTests.Contract
{
    public enum TestRunEvents
    {
        Created = 0,
        ResourcesAllocated = 1,
        RampDownComplete = 2,
        UserCancellation = 3,
        InternalError = 4,
        RampUpCompleted = 5,
        TestCompleted = 6,
        ResourcesFreed = 7
    }
}
