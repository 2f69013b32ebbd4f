using System;
using System.Threading.Tasks;
using SeldaFen.VirtualUserResults.Dtos;

namespace SeldaFen.VirtualUserResults.Clients.TestRuns
{
    /// <summary>
    /// Contains access to all resource-endpoints concerning test runs
    /// </summary>
    public interface IVirtualUserResultsByTestRunClient
    {
        /// <summary>
        /// Deletes all VUR data related to the specified testRunId
        /// </summary>
        /// <param name="testRunId">(required)</param>
        Task DeleteTestRun(Guid testRunId);
    }
}
