using System;
using System.Threading.Tasks;
using SeldaFen.Accounts.Accounts.Credentials;

namespace SeldaFen.Accounts.Clients.Accounts.Credentials
{
    /// <summary>
    /// LoginCredentialsClient rejects Guid.Empty with ArgumentException before any request is made.
    /// </summary>
    public interface ILoginCredentialsClient
    {
        /// <summary>   Gets login credentials by account. </summary>
        ///
        /// <param name="accountId">    Account unique identifier. </param>
        ///
        /// <returns>   the login credentials by account. </returns>
        Task<LoginCredentials> GetLoginCredentialsByAccount(Guid accountId);

    }
}
