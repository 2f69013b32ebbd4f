using MideZa.Core.MessageBroker;
using System;

namespace SeldaFen.Accounts.Messaging.Accounts
{
    /// <summary>
    /// A generic message that contains information about an account.
    /// </summary>
    public class AccountMessage : MessageBase
    {
        /// <summary>
        /// ID of account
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
    }
}
