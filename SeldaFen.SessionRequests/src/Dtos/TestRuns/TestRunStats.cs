/*
 * Aggregate counts for one test run, each an int: sessions, login outcomes, app-execution outcomes
 * and engine errors.
 */
namespace SeldaFen.SessionRequests.Dtos.TestRuns
{
    using System;

    public class TestRunStats
    {
        public Guid TestRunId { get; set; }

        public int SessionCount { get; set; }

        public int SuccessfulLogins { get; set; }

        public int FailedLogins { get; set; }

        public int EngineErrors { get; set; }

        public int SuccessfulAppExecutions { get; set; }

        public int FailedAppExecutions { get; set; }
    }
}
