using System;

namespace SeldaFen.Accounts.Requests
{
    /// <summary>
    /// A request from an environment for an account by using a strategy.
    /// </summary>
    public class AccountRequest
    {
        /// <summary>
        /// ID of account request
        /// </summary>
        public Guid AccountRequestId { get; set; }

        /// <summary>
        /// ID of environment that made the request
        /// </summary>
        public Guid EnvironmentId { get; set; }

        /// <summary>
        /// ID of account provided to the environment
        /// </summary>
        public Guid AccountId { get; set; }

        /// <summary>
        /// The date the request was made
        /// </summary>
        public DateTime Created { get; set; }
    }
}
