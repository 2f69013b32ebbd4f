/*
 * Response holding the id of a newly created test run.
 */
using System;

namespace SeldaFen.Environments.TestRuns
{
    public class NewTestRunResponse
    {
        public Guid TestRunId { get; set; }
    }
}
