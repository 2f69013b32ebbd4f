using System;
using System.Threading.Tasks;
using SeldaFen.SessionMetrics.Latencies;
using MideZa.Core.Constants.Time;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;

namespace SeldaFen.SessionMetrics.Clients.Latencies
{
    /// <summary>
    /// Contract for adding, reading and purging latencies. The GetLatencies overloads differ in how
    /// they build the request. With no range they hit the collection path. A TimeRanges value adds
    /// a path segment. A to value is always sent as a query parameter. GetLatenciesByEnvironment is
    /// the only paged call, with sort keys and an optional total count.
    /// </summary>
    public interface ILatencyClient
    {
        /// <summary>
        /// Adds a latency
        /// </summary>
        /// <param name="sessionId">The id of the session that the data is attached to</param>
        /// <param name="newLatency">The latency to add</param>
        /// <returns>Http Creation Response</returns>
        Task<IHttpCreationResponse<NewLatencyResponse>> AddLatency(Guid sessionId, NewLatency newLatency);

        /// <summary>
        /// Sends dateLimit and the cap maxToDelete to the service in one delete request on the
        /// latency collection. The cap defaults to 50000 and bounds a single call, so purging more
        /// rows than the cap takes repeated calls.
        /// </summary>
        Task DeleteOldLatencies(DateTime dateLimit, int maxToDelete = 50000);

        /// <summary>
        /// Fetches all latencies, filtered by the filters. If no filter is provided, all latencies are fetched
        /// </summary>
        /// <param name="queryParams">query parameters to filter on</param>
        /// <returns>Array of latencies</returns>
        Task<Latency[]> GetLatencies(LatencyQuery queryParams = null);

        /// <summary>
        /// Fetches all latencies from a time range, filtered by the filters. If no filter is provided, all latencies are fetched
        /// </summary>
        /// <param name="timeRange">The range where the latencies were added</param>
        /// <param name="queryParams">query parameters to filter on</param>
        /// <returns>Array of latencies</returns>
        Task<Latency[]> GetLatencies(TimeRanges timeRange, LatencyQuery queryParams = null);

        /// <summary>
        /// Fetches all latencies from a time range that ends at a certain end time, filtered by the filters. If no filter is provided, all latencies are fetched
        /// </summary>
        /// <param name="timeRange">The range where the latencies were added</param>
        /// <param name="to">The end of the range</param>
        /// <param name="queryParams">query parameters to filter on</param>
        /// <returns>Array of latencies</returns>
        Task<Latency[]> GetLatencies(TimeRanges timeRange, DateTime to, LatencyQuery queryParams = null);

        /// <summary>
        /// Fetches the latencies for a specific session
        /// </summary>
        /// <param name="sessionId">The session id to search on</param>
        /// <returns>Array of latencies</returns>
        Task<Latency[]> GetLatenciesBySession(Guid sessionId);

        /// <summary>
        /// Fetches a specified latencies
        /// </summary>
        /// <param name="latencyId">The latency id to fetch</param>
        Task<Latency> GetLatency(Guid latencyId);

        /// <summary>
        /// Query call for the latencies.
        /// The results are paginated and can be sorted.
        /// </summary>
        /// <param name="environmentId">The id of the environment to work in.</param>
        /// <param name="from">Start of interval</param>
        /// <param name="to">End of interval</param>
        /// <param name="orderBy"> Fields to sort by  </param>
        /// <param name="direction">Direction to sort the fields</param>
        /// <param name="count">Limit the amount of results per page. Min is 1, max is 1000. Default is 50</param>
        /// <param name="offset">How many results must be skipped before taking <see cref="count"/></param>
        /// <param name="includeTotalCount"> if the TotalCount of results must be returned. Default is false.</param>
        /// <returns>A task with a result of <see cref="ResultSet{T}"/>. Null if not found</returns>
        Task<ResultSet<Latency>> GetLatenciesByEnvironment(Guid environmentId, DateTime? from, DateTime? to, LatencySortKey orderBy, SortOrder direction, int count, int offset,
            bool includeTotalCount);
    }
}
