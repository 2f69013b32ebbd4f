/*
 * Links an event to a test-run id and a Created timestamp.
 */
using System;

namespace SeldaFen.LoadTests.Contract.TestRuns
{
    public class TestRunEvent
    {
        public Guid TestRunId { get; set; }
        public TestRunEvents Event { get; set; }
        public DateTime Created { get; set; }
    }
}
