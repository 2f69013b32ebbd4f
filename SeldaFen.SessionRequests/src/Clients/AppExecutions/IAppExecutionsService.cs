/*
 * Declares the asynchronous client for app executions: lookups by id, session, test run,
 * environment or time window, and creation under a session. Creation returns a typed
 * IHttpCreationResponse that carries a NewAppExecutionResponse.
 */
using SeldaFen.SessionRequests.Dtos.AppExecutions;
using MideZa.Core.Constants.Time;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionRequests.Clients.AppExecutions
{
    public interface IAppExecutionsService
    {
        Task<AppExecution> GetAppExecutionById(Guid appExecutionId);

        Task<AppExecution[]> GetAppExecutionsBySession(Guid sessionId);

        Task<AppExecution[]> GetAppExecutionsByTestRun(Guid testRunId);

        Task<IHttpCreationResponse<NewAppExecutionResponse>> AddAppExecutionBySession(Guid sessionId, NewAppExecution newAppExecution);

        /// <summary>
        /// Array-returning time queries take a TimeRanges window, and the optional to parameter
        /// defaults to null when omitted.
        /// </summary>
        Task<AppExecution[]> GetAppExecutionsByEnvironment(Guid environmentId, TimeRanges timeRange, DateTime? to = null);

        Task<AppExecution[]> GetAppExecutionsByTimeRange(TimeRanges timeRange, DateTime? to = null);

        /// <summary>
        /// The paged queries share one parameter shape: nullable from/to bounds, a sort key and
        /// direction, count and offset for the page, and includeTotalCount. They return a ResultSet
        /// instead of an array, and AppExecutionSortKey offers only Created.
        /// </summary>
        Task<ResultSet<AppExecution>> GetAllAppExecutions(DateTime? from, DateTime? to, AppExecutionSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount);

        /// <summary>
        /// This overload shares its name with the TimeRanges overload above; calls bind to it
        /// through the DateTime? from argument and the paging arguments.
        /// </summary>
        Task<ResultSet<AppExecution>> GetAppExecutionsByEnvironment(Guid environmentId, DateTime? from, DateTime? to, AppExecutionSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount);

        Task<ResultSet<AppExecution>> GetAppExecutionsBySessionRequest(Guid requestId, DateTime? from, DateTime? to, AppExecutionSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount);

        Task<ResultSet<AppExecution>> GetAppExecutionsByTestRun(Guid testRunId, DateTime? from, DateTime? to, AppExecutionSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount);
    }
}
