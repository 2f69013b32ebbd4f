/*
 * Declares the asynchronous contract for creating, reading and deleting functional events through
 * a microservice client. Reads return either a plain array or a paged ResultSet. A paged read is
 * built from a sort key, a sort order, a count and an offset, and can also ask for a total count.
 * Filters include time ranges, environment, application, app execution, test run, event type and
 * property values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SeldaFen.FunctionalEvents.FunctionalEvents;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;

namespace SeldaFen.FunctionalEvents.Clients.FunctionalEvents
{
    public interface IFunctionalEventClient
    {
        Task<IHttpCreationResponse<NewFunctionalEventResponse>> CreateFunctionalEvent(NewFunctionalEvent newFunctionalEvent);

        /// <summary>
        /// When the caller omits maxToDelete, the call passes a cap of 50000 along with the
        /// dateLimit value.
        /// </summary>
        Task DeleteOldFunctionalEvents(DateTime dateLimit, int maxToDelete = 50000);

        /// <summary>
        /// Both bounds accept null. Offset defaults to 0 and includeTotalCount to false, so a call
        /// that names only the sort and count asks for the first page without a total.
        /// </summary>
        Task<ResultSet<FunctionalEvent>> GetFunctionalEventsFromTo(
            DateTime? from,
            DateTime? to,
            FunctionalEventSortKey orderBy,
            SortOrder direction,
            int count,
            int offset = 0,
            bool includeTotalCount = false);

        Task<FunctionalEvent[]> GetAllFunctionalEvents();

        Task<FunctionalEvent> GetFunctionalEventById(Guid eventId);

        Task<FunctionalEvent[]> GetAllFunctionalEvents(TimeRanges timeRange);

        Task<FunctionalEvent[]> GetAllFunctionalEvents(TimeRanges timeRange, DateTime to);

        /// <summary>
        /// Unlike the other paged methods, this overload gives offset and includeTotalCount no
        /// defaults, so callers must supply every paging argument.
        /// </summary>
        Task<ResultSet<FunctionalEvent>> GetAllFunctionalEvents(
            TimeRanges timeRange,
            DateTime to,
            FunctionalEventSortKey orderBy,
            SortOrder direction,
            int count,
            int offset,
            bool includeTotalCount);

        Task<FunctionalEvent[]> GetFunctionalEventsByAppExecution(Guid appExecutionId);
        /// <summary>
        /// Same lookup as the overload above, narrowed further by an array of event types.
        /// </summary>
        Task<FunctionalEvent[]> GetFunctionalEventsByAppExecution(Guid appExecutionId, FunctionalEventTypes[] eventTypes);

        Task<FunctionalEvent[]> GetFunctionalEventsByEnvironmentAndApplication(Guid environmentId, Guid applicationId, TimeRanges timeRange);

        Task<FunctionalEvent[]> GetFunctionalEventsByEnvironment(Guid environmentId, TimeRanges timeRange);

        Task<FunctionalEvent[]> GetGlobalFunctionalEvents();

        Task<FunctionalEvent[]> GetGlobalFunctionalEvents(TimeRanges timeRange);

        Task<FunctionalEvent[]> GetGlobalFunctionalEvents(TimeRanges timeRange, DateTime to);

        /// <summary>
        /// The search filter maps property types to string values. The overload below takes the
        /// same filter plus an environment id.
        /// </summary>
        Task<FunctionalEvent> GetLastFunctionalEventByType(FunctionalEventTypes functionalEventType, IDictionary<FunctionalEventPropertyTypes, string> searchFilter);

        Task<FunctionalEvent> GetLastFunctionalEventByType(FunctionalEventTypes functionalEventType, IDictionary<FunctionalEventPropertyTypes, string> searchFilter, Guid environmentId);

        Task<ResultSet<FunctionalEvent>> GetFunctionalEventsFromToByEnvironment(
            Guid environmentId,
            DateTime? from,
            DateTime? to,
            FunctionalEventSortKey orderBy,
            SortOrder direction,
            int count,
            int offset = 0,
            bool includeTotalCount = false);

        /// <summary>
        /// Pages through a test run's events, with the same offset and total-count defaults as the
        /// other paged reads.
        /// </summary>
        Task<ResultSet<FunctionalEvent>> GetFunctionalEventsByTestRun(
            Guid testRunId,
            FunctionalEventSortKey orderBy,
            SortOrder direction,
            int count,
            int offset = 0,
            bool includeTotalCount = false);

        Task DeleteByTestRun(Guid testRunId);
    }
}
