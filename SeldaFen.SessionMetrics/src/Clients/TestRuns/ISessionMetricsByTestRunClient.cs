using System;
using System.Threading.Tasks;
namespace SeldaFen.SessionMetrics.Clients.TestRuns
{
    /// Reader/writer for session metrics by test run ids.
    public interface ISessionMetricsByTestRunClient
    {
        /// Deletes all metrics by the test run identity.
        /// The test run identifier
        Task DeleteTestRun(Guid testRunId);
    }
}
