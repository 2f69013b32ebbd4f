using System;

namespace SeldaFen.Accounts.Requests
{
    /// <summary>
    /// New account request structure.
    /// </summary>
    public class NewAccountRequest
    {
        /// <summary>
        /// One or more groups of accounts the account to which your environment is requesting should come from
        /// </summary>
        public Guid[] AccountGroups { get; set; }
    }
}
