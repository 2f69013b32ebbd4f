/*
 * Full test-run record that extends NewTestRun with an id, a state, timestamps, an optional
 * result, an active session count, three SuccessCounts groups and a counter.
 */
using System;
using SeldaFen.LoadTests.Contract.Environments;
using SeldaFen.LoadTests.Contract.Results;

namespace SeldaFen.LoadTests.Contract.TestRuns
{
    public class TestRun : NewTestRun
    {
        public TestRun() { }
        /// <summary>
        /// Only id, environment, started and finished are required. For example, new TestRun(id,
        /// env, null, null) gives Counter 0, State AllocateResource, Result null, Created
        /// DateTime.MinValue, ActiveSessionCount 0, null counts and a null Comment.
        /// </summary>
        public TestRun(
            Guid id,
            Environments.Environment environment,
            DateTime? started,
            DateTime? finished,
            int counter = default,
            TestState state = default,
            TestResult? result = default,
            DateTime created = default,
            int activeSessionCount = default,
            SuccessCounts loginCounts = null,
            SuccessCounts engineCounts = null,
            SuccessCounts appExecutionCounts = null,
            string comment = default)
        {
            Environment = environment;
            Id = id;
            Started = started;
            Finished = finished;
            Counter = counter;
            LoginCounts = loginCounts;
            EngineCounts = engineCounts;
            AppExecutionCounts = appExecutionCounts;
            State = state;
            ActiveSessionCount = activeSessionCount;
            Created = created;
            Result = result;
            Comment = comment;
        }

        public Guid Id { get; set; }
        public TestState State { get; set; }
        public DateTime Created { get; set; }
        public DateTime? Started { get; set; }
        public DateTime? Finished { get; set; }
        public TestResult? Result { get; set; }
        public int ActiveSessionCount { get; set; }
        public SuccessCounts LoginCounts { get; set; }
        public SuccessCounts EngineCounts { get; set; }
        public SuccessCounts AppExecutionCounts { get; set; }
        public int Counter { get; set; }
    }
}
