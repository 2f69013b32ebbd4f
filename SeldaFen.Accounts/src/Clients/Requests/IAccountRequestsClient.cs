using System;
using System.Threading.Tasks;
using SeldaFen.Accounts.Requests;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Accounts.Clients.Requests
{
    /// <summary>   An account requests client. </summary>
    public interface IAccountRequestsClient : IAccountRequestsReadOnlyClient
    {
        /// <summary>   Creates an account request. </summary>
        ///
        /// <param name="environmentId">        Environment unique identifier. </param>
        /// <param name="newAccountRequest">    The new account request. </param>
        ///
        /// <returns>   An asynchronous result that yields an IHttpCreationResponse{NewAccountRequestResponse}. </returns>
        Task<IHttpCreationResponse<NewAccountRequestResponse>> CreateAccountRequest(Guid environmentId, NewAccountRequest newAccountRequest);
    }
}
