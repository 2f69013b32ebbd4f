/*
 * Declares test run calls that fetch TestRunStats over a required from/to range, or delete the
 * run.
 */
using SeldaFen.SessionRequests.Dtos.TestRuns;
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionRequests.Clients.TestRuns
{
    public interface ITestRunClient
    {
        Task<TestRunStats> GetStats(Guid testRunId, DateTime from, DateTime to);

        Task DeleteTestRun(Guid testRunId);
    }
}
