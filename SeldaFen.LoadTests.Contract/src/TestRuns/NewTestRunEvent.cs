/*
 * Wraps the single event value passed to ITestRunService.TriggerEvent.
 */
namespace SeldaFen.LoadTests.Contract.TestRuns
{
    public class NewTestRunEvent
    {
        public TestRunEvents Event { get; set; }
    }
}
