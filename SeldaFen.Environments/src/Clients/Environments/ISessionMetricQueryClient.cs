/*
 * Contract for session metric queries: list and create them under an environment, and read, update
 * or delete one by its own id; SessionMetricQueryClient implements it.
 */
using SeldaFen.Environments.Environments.SessionMetrics;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Environments
{
    public interface ISessionMetricQueryClient
    {
        Task<SessionMetricQuery[]> GetQueriesByEnvironment(Guid environmentId);

        Task<NewSessionMetricQueryResponse> CreateSessionMetricQueryByEnvironment(Guid environmentId,
            NewSessionMetricQuery newSessionMetricQuery);

        Task<SessionMetricQuery> GetQueryById(Guid queryId);

        Task DeleteQuery(Guid queryId);

        Task UpdateQuery(Guid queryId, SessionMetricQueryUpdate sessionMetricQueryUpdate);

    }
}
