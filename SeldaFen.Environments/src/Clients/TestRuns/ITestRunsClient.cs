/*
 * Asynchronous calls for test runs: fetch one run or a paginated result set, create, update,
 * comment on and bulk-delete runs, and trigger or list a run's events.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Environments.TestRuns;
using MideZa.Core.Storage;

namespace SeldaFen.Environments.Clients.TestRuns
{
    public interface ITestRunsClient
    {
        Task<TestRun> GetTestRunById(Guid testRunId, TestRunIncludeOptions includeOptions);

        /// <summary>
        /// The environment id is nullable, and includeOptions selects related data, as in
        /// GetTestRunById.
        /// </summary>
        Task<ResultSet<TestRun>> GetTestRuns(
            TestState[] states,
            Guid? environmentId,
            PaginationOptions<TestRunSortKey> paginationOptions,
            TestRunIncludeOptions includeOptions);

        Task<NewTestRunResponse> Create(NewTestRun newTestRun);

        Task Update(Guid testRunId, TestRunUpdate update);

        Task UpdateComment(Guid testRunId, TestRunCommentUpdate update);

        /// <summary>
        /// Deletes several runs in one call, given an array of their ids.
        /// </summary>
        Task Delete(Guid[] testRunIds);

        Task TriggerEvent(Guid testRunId, NewTestRunEvent testRunEvent);

        Task<TestRunEvent[]> GetEventsByTestRun(Guid testRunId);
    }
}
