/*
 * Input that changes only a test run's comment text.
 */
namespace SeldaFen.Environments.TestRuns
{
    public class TestRunCommentUpdate
    {
        public string Comment { get; set; }
    }
}
