/*
 * Input for creating a run: a comment and the Environment it uses.
 */
using SeldaFen.LoadTests.Contract.Environments;

namespace SeldaFen.LoadTests.Contract.TestRuns
{
    public class NewTestRun
    {
        public string Comment { get; set; }

        public Environment Environment { get; set; }
    }
}
