/*
 * Declares the session request client, covering creation under an environment, lookups by id or
 * account, keep-alive, queries and bulk deletion. Creation returns a typed IHttpCreationResponse
 * that carries a NewSessionRequestResponse.
 */
using SeldaFen.SessionRequests.Dtos.Requests;
using MideZa.Core.Constants.Time;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionRequests.Clients.Requests
{
    public interface ISessionRequestsService
    {
        Task<IHttpCreationResponse<NewSessionRequestResponse>> CreateSessionRequest(NewSessionRequest newSessionRequest, Guid environmentId);

        Task<SessionRequest> GetSessionRequestById(Guid requestId);

        Task<SessionRequest> GetExpectedSessionRequestByAccount(Guid accountId);

        Task PutSessionRequestKeepAlive(Guid requestId);

        Task<SessionRequest[]> GetFailedSessionRequestsByAccount(Guid accountId);

        /// <summary>
        /// Both time parameters are nullable here, so a caller may pass neither a window nor an end
        /// time.
        /// </summary>
        Task<SessionRequest[]> GetSessionRequests(SessionRequestQuery queryParams, TimeRanges? timeRange, DateTime? to);

        /// <summary>
        /// The paged overload mirrors the app execution paging shape, but sorts by
        /// SessionRequestSortKey.
        /// </summary>
        Task<ResultSet<SessionRequest>> GetSessionRequests(SessionRequestQuery queryParams, DateTime? from, DateTime? to, SessionRequestSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount);

        Task<SessionRequest> GetLastCreatedSessionRequest(SessionRequestQuery queryParams);

        /// <summary>
        /// When the caller omits maxToDelete it defaults to 50000, while dateLimit must always be
        /// given.
        /// </summary>
        Task DeleteOldSessionRequests(DateTime dateLimit, int maxToDelete = 50000);
    }
}
