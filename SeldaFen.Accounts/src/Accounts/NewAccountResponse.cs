using System;

namespace SeldaFen.Accounts.Accounts
{
    /// <summary>
    /// Response after creating a new account
    /// </summary>
    public class NewAccountResponse
    {
        /// <summary>
        /// ID of the new account
        /// </summary>
        public Guid AccountId { get; set; }
    }
}
