/*
 * Input carrying a single test run event value.
 */
namespace SeldaFen.Environments.TestRuns
{
    public class NewTestRunEvent
    {
        public TestRunEvents Event { get; set; }
    }
}
