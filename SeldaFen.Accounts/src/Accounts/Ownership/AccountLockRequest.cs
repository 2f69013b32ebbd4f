using System;

namespace SeldaFen.Accounts.Accounts.Ownership
{
    /// <summary>
    /// Asks for Count accounts to be locked, taken from the groups listed in GroupIds.
    /// </summary>
    public class AccountLockRequest
    {
        /// <summary>
        /// Group ID containing accounts to retrieve
        /// </summary>
        public Guid[] GroupIds { get; set; }

        /// <summary>
        /// Number of accounts to lock
        /// </summary>
        public int Count { get; set; }
    }
}
