using System;
using System.Threading.Tasks;
using SeldaFen.Accounts.Requests;

namespace SeldaFen.Accounts.Clients.Requests
{
    /// <summary>   Interface for account requests read only client. </summary>
    public interface IAccountRequestsReadOnlyClient
    {

        /// <summary>   Gets account requests by environment. </summary>
        ///
        /// <param name="environmentId">    Environment unique identifier. </param>
        ///
        /// <returns>   An asynchronous result that yields an array of AccountRequest. </returns>
        Task<AccountRequest[]> GetAccountRequestsByEnvironment(Guid environmentId);

        /// <summary>   Gets an account request by its unique id. </summary>
        ///
        /// <param name="accountRequestId"> Account request unique identifier. </param>
        ///
        /// <returns>   An asynchronous result that yields the account request by identifier. </returns>
        Task<AccountRequest> GetAccountRequestById(Guid accountRequestId);
    }
}
