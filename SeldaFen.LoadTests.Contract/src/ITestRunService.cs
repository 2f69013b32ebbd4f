/*
 * Asynchronous test-run operations. They create a run from a NewTestRun and return its Guid, read
 * one run or a filtered, paginated list, apply an event, and update results or the comment. They
 * also delete runs chosen by a selector and delete a run's counter. Every call takes a
 * CancellationToken, and RouteExtensions has one URI builder for each operation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SeldaFen.LoadTests.Contract.Pagination;
using SeldaFen.LoadTests.Contract.TestRuns;
using MideZa.Core.Storage;

namespace SeldaFen.LoadTests.Contract
{
    public interface ITestRunService
    {
        Task<Guid> Create(
            NewTestRun newTestRun,
            CancellationToken cancellationToken);

        Task<TestRun> Get(
            Guid id,
            TestRunIncludeOptions includeOptions,
            CancellationToken cancellationToken);

        /// <summary>
        /// In the matching route, a null scheduleId is left out of the query, so no schedule filter
        /// is sent.
        /// </summary>
        Task<ResultSet<TestRun>> GetList(
            TestState[] states,
            Guid? scheduleId,
            PaginationOptions<TestRunSortKey> paginationOptions,
            TestRunIncludeOptions includeOptions,
            CancellationToken cancellationToken);

        Task TriggerEvent(
            Guid id,
            NewTestRunEvent testRunEvent,
            CancellationToken cancellationToken);

        Task UpdateResults(
            Guid id,
            TestRunUpdate update,
            CancellationToken cancellationToken);

        Task UpdateComment(
            Guid id,
            TestRunCommentUpdate comment,
            CancellationToken cancellationToken);

        Task<int> Delete(
            TestRunSelector selector,
            CancellationToken cancellationToken);

        Task DeleteTestRunCounter(
            Guid id,
            CancellationToken cancellationToken);
    }
}
