/*
 * Declares session-count lookups for a test run, with an overload that also takes an array of
 * SessionRequestStates.
 */
using SeldaFen.SessionRequests.Dtos.Requests;
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionRequests.Clients.Requests
{
    public interface ISessionCountService
    {
        Task<SessionCount> GetSessionCountByTestRun(Guid testRunId);

        Task<SessionCount> GetSessionCountByTestRun(Guid testRunId, SessionRequestStates[] states);
    }
}
