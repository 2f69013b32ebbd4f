/*
 * Body carrying the new comment text for ITestRunService.UpdateComment.
 */
namespace SeldaFen.LoadTests.Contract.TestRuns
{
    public class TestRunCommentUpdate
    {
        public string Comment { get; set; }
    }
}
