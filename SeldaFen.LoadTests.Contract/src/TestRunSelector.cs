/*
 * Chooses which test runs to delete, either by an environment id or by a list of run ids. Each
 * factory sets one of the two and leaves the other null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldaFen.LoadTests.Contract
{
    public sealed class TestRunSelector
    {
        public static TestRunSelector FromEnvironmentId(Guid environmentId)
            => new TestRunSelector
            {
                EnvironmentId = environmentId
            };

        public static TestRunSelector FromId(Guid testRunId)
            => new TestRunSelector
            {
                TestRunIds = new[] { testRunId }
            };

        /// <summary>
        /// The params array is stored as given, so later changes to the caller's array show
        /// through; the IEnumerable overload copies into a new list.
        /// </summary>
        public static TestRunSelector FromIds(params Guid[] testRunIds)
            => new TestRunSelector
            {
                TestRunIds = testRunIds
            };

        public static TestRunSelector FromIds(IEnumerable<Guid> testRunIds)
            => new TestRunSelector
            {
                TestRunIds = testRunIds.ToList()
            };

        public IReadOnlyList<Guid> TestRunIds { get; set; }

        public Guid? EnvironmentId { get; set; }
    }
}
