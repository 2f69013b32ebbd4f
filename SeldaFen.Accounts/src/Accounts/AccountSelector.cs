using System;

namespace SeldaFen.Accounts.Accounts
{
    /// <summary>
    /// Structure to select accounts by their ID.
    /// </summary>
    public class AccountSelector
    {
        /// <summary>
        /// IDs of accounts to select
        /// </summary>
        public Guid[] AccountIds { get; set; }
    }
}
