using System;
using System.Threading.Tasks;
using SeldaFen.SessionMetrics.LoginTimes;
using MideZa.Core.Constants.Time;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;

namespace SeldaFen.SessionMetrics.Clients.LoginTimes
{
    /// <summary>
    /// Contract for login times. Reads come per session, per session and step, filtered across the
    /// collection, or paged per environment. Writes add a batch to one session. LoginTimesClient
    /// declares its GetLoginTimes overloads without the null defaults, so those defaults apply only
    /// to calls made through this interface.
    /// </summary>
    public interface ILoginTimesClient
    {
        /// <summary>
        /// Query call for the loginTimes.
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
        Task<ResultSet<LoginTime>> GetLoginTimesByEnvironment(Guid environmentId, DateTime? from, DateTime? to, LoginTimeSortKey orderBy, SortOrder direction, int count, int offset,
            bool includeTotalCount);

        /// <summary>
        /// Sends dateLimit and the cap maxToDelete to the service in one delete request on the
        /// login times collection. The cap defaults to 50000 and bounds a single call, so purging
        /// more rows than the cap takes repeated calls.
        /// </summary>
        Task DeleteOldLoginTimes(DateTime dateLimit, int maxToDelete = 50000);

        /// <summary>
        /// Fetches the loginTime for a specific session
        /// </summary>
        /// <param name="sessionId">Id of the session</param>
        /// <param name="loginStepId">id of the loginStep</param>
        /// <returns>A task with a result of <see cref="LoginTime"/></returns>
        Task<LoginTime> GetLoginTime(Guid sessionId, string loginStepId);

        /// <summary>
        /// Fetches all loginTimes for a specific session
        /// </summary>
        /// <param name="sessionId">Id of the session</param>
        /// <returns>A task with a result of <see cref="LoginTime"/></returns>
        Task<LoginTime[]> GetLoginTimesBySession(Guid sessionId);


        /// <summary>
        /// Fetches the login times, filtered by the LoginTimeQuery. If no query is provided, all login times are fetched.
        /// </summary>
        /// <param name="loginTimeQuery">Login time Query. Null if no filter is required</param>
        /// <returns>A task with a result of <see cref="LoginTime"/></returns>
        Task<LoginTime[]> GetLoginTimes(LoginTimeQuery loginTimeQuery = null);

        /// <summary>
        /// Fetches the login times, filtered by the LoginTimeQuery and TimeRange. If no query is provided, all login times are fetched.
        /// </summary>
        /// <param name="timeRange">The timeRange to filter by. Acceptable values are: hour, day, week</param>
        /// <param name="loginTimeQuery">Login time Query. Null if no filter is required</param>
        /// <returns>A task with a result of <see cref="LoginTime"/></returns>
        Task<LoginTime[]> GetLoginTimes(TimeRanges timeRange, LoginTimeQuery loginTimeQuery = null);

        /// <summary>
        /// Fetches the login times, filtered by the LoginTimeQuery and TimeRange, with a specific end time. If no query is provided, all login times are fetched.
        /// </summary>
        /// <param name="timeRange">The timeRange to filter by. Acceptable values are: hour, day, week</param>
        /// <param name="to">The end of the range</param>
        /// <param name="loginTimeQuery">Login time Query. Null if no filter is required</param>
        /// <returns>A task with a result of <see cref="LoginTime"/></returns>
        Task<LoginTime[]> GetLoginTimes(TimeRanges timeRange, DateTime to, LoginTimeQuery loginTimeQuery = null);


        /// <summary>
        /// Adds loginTimes to a session
        /// </summary>
        /// <param name="sessionId">Id of the session</param>
        /// <param name="newLoginTimes">Array of LoginTimes that need to be attached to the session</param>
        /// <returns>Task that completes when done</returns>
        Task<IHttpCreationResponse> AddLoginTimes(Guid sessionId, NewLoginTime[] newLoginTimes);
    }
}
