using System;

namespace SeldaFen.Accounts.Accounts.Credentials
{
    /// <summary>
    /// Login credentials
    /// </summary>
    public partial class LoginCredentials
    {
        /// <summary>
        /// Account ID
        /// </summary>
        public Guid AccountId { get; set; }

        /// <summary>
        /// Username, ie. user
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Domain of account
        /// </summary>
        public string DomainId { get; set; }

        /// <summary>
        /// Password
        /// </summary>
        public string Password { get; set; }
    }
}
