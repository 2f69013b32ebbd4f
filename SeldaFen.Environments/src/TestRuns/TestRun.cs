using System;
using SeldaFen.Environments.TestRuns.Results;
using SeldaFen.Environments.TestRuns.Environments;

namespace SeldaFen.Environments.TestRuns
{
    /// <summary>
    /// Defines a TestRun request upon an environment.
    /// </summary>
    public class TestRun
    {
        /// <summary>
        /// Get or set the Id that identifies the test run.
        /// </summary>
        public Guid TestRunId { get; set; }

        /// <summary>
        /// Get or set a comment about the test run.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Get or set the parent environment that owns this test run.
        /// </summary>
        public TestRunEnvironment Environment { get; set; }

        /// <summary>
        /// Get or set the state of the test run.
        /// </summary>
        public TestState State { get; set; }

        /// <summary>
        /// Get or set the DateTime indicating the time of creation.
        /// </summary>
        public System.DateTime Created { get; set; }

        /// <summary>
        /// Get or set the DateTime indicating the last time that the state of this testrun was modified.
        /// </summary>
        public System.DateTime StateLastModified { get; set; }

        /// <summary>
        /// Gets a DateTime indicating the time that all sessions were ended.
        /// </summary>
        public DateTime? Finished { get; set; }

        /// <summary>
        /// Gets the test runresult (e.g. Passed, Failed, Warning).
        /// </summary>
        public TestResult? Result { get; set; }

        /// <summary>
        /// Get or set a numeric that indicates apps failed and total apps tested.
        /// </summary>
        public SuccessCounts AppFailureResults { get; set; }

        /// <summary>
        /// Get or set a numeric that indicates the number of app performance breaches and the total number of apps tested.
        /// </summary>
        public SuccessCounts AppPerformanceResults { get; set; }

        /// <summary>
        /// Not set from TestRunUpdate or NewTestRun, since neither of them carries it.
        /// </summary>
        public int Counter { get; set; }
    }
}
