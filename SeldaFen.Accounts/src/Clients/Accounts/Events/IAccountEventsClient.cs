using System;
using System.Threading.Tasks;
using SeldaFen.Accounts.Accounts.Events;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Accounts.Clients.Accounts.Events
{
    /// <summary>
    /// AccountEventsClient rejects Guid.Empty ids with ArgumentException, and a null new event with
    /// ArgumentNullException, before any request is made.
    /// </summary>
    public interface IAccountEventsClient
    {
        /// <summary>   Gets account events by account. </summary>
        ///
        /// <param name="accountId">    Account unique identifier. </param>
        ///
        /// <returns>
        /// An asynchronous result that yields an array of AccountEvent.
        /// </returns>
        Task<AccountEvent[]> GetAccountEventsByAccount(Guid accountId);

        /// <summary>   Gets an account event by its unique id. </summary>
        ///
        /// <param name="accountEventId">   Account event unique identifier. </param>
        ///
        /// <returns>   the account event by identifier. </returns>
        Task<AccountEvent> GetAccountEventById(Guid accountEventId);

        /// <summary>   Adds an account event. </summary>
        ///
        /// <param name="accountId">        Account unique identifier. </param>
        /// <param name="newAccountEvent">  The new account event. </param>
        ///
        /// <returns>   the account event. </returns>
        Task<IHttpCreationResponse<NewAccountEventResponse>> AddAccountEvent(Guid accountId, NewAccountEvent newAccountEvent);

    }
}
