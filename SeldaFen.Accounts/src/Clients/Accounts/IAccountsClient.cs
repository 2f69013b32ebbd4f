using System;
using System.Threading.Tasks;
using SeldaFen.Accounts.Accounts;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;

namespace SeldaFen.Accounts.Clients.Accounts
{
    /// <summary>
    /// AccountsClient rejects Guid.Empty ids and null create or bulk arguments before sending
    /// anything.
    /// </summary>
    public interface IAccountsClient
    {
        /// <summary>   Gets all accounts. </summary>
        ///
        /// <returns>   An asynchronous result that yields the all accounts.</returns>
        Task<Account[]> GetAllAccounts();
        /// <summary>
        /// Paged overload. Every argument is sent as a query parameter named after the
        /// implementation's parameter, so renaming one changes the request.
        /// </summary>
        Task<ResultSet<Account>> GetAllAccounts(AccountSortKey orderBy, SortOrder direction, AccountIncludeOptions includeOptions, int count, int offset, bool includeTotalCount);
        /// <summary>
        /// Same as the paged overload, plus a filter. A null filter is sent as an empty string.
        /// </summary>
        Task<ResultSet<Account>> GetAllAccounts(string filter, AccountSortKey orderBy, SortOrder direction, AccountIncludeOptions includeOptions, int count, int offset, bool includeTotalCount);

        /// <summary>
        /// Gets account by domain and username.
        /// </summary>
        /// <param name="domainId">The domain identifier.</param>
        /// <param name="username">The username.</param>
        /// <param name="fqdn">Optional part of FQDN.</param>
        /// <returns>An asynchronous result that yields the account by domain and username.</returns>
        Task<Account> GetAccountByDomainAndUsername(string domainId, string username, string fqdn);

        /// <summary>   Gets account by its unique identifier. </summary>
        ///
        /// <param name="accountId">    Account unique identifier. </param>
        ///
        /// <returns>   An asynchronous result that yields the account by unique identifier.</returns>
        Task<Account> GetAccountById(Guid accountId);

        /// <summary>   Creates an account. </summary>
        ///
        /// <param name="newAccount">   The account. </param>
        ///
        /// <returns>   An asynchronous result that yields an IHttpCreationResponse{NewAccountResponse}. </returns>
        Task<IHttpCreationResponse<NewAccountResponse>> CreateAccount(NewAccount newAccount);

        /// <summary>   Bulk create accounts. </summary>
        ///
        /// <param name="newAccountBulk">   The account bulk. </param>
        ///
        /// <returns>   An asynchronous result that yields an IHttpCreationResponse. </returns>
        Task<IHttpCreationResponse> BulkCreateAccounts(NewAccountBulk newAccountBulk);

        /// <summary>   Bulk delete accounts. </summary>
        /// 
        /// <param name="selector">The account selector.</param>
        ///
        /// <returns>   A Task. </returns>
        Task BulkDeleteAccounts(AccountSelector selector);

        /// <summary>   Deletes the account. </summary>
        ///
        /// <param name="accountId">    Account unique identifier. </param>
        ///
        /// <returns>   A Task. </returns>
        Task DeleteAccount(Guid accountId);

        /// <summary>   Updates an account. </summary>
        ///
        /// <param name="accountId">        Account unique identifier. </param>
        /// <param name="accountUpdate">    The account update. </param>
        ///
        /// <returns>   A Task. </returns>
        Task UpdateAccount(Guid accountId, AccountUpdate accountUpdate);
    }
}
