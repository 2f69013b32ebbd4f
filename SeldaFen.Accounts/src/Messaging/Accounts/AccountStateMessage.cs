using SeldaFen.Accounts.Accounts;
using MideZa.Core.MessageBroker;
using System;

namespace SeldaFen.Accounts.Messaging.Accounts
{
    /// <summary>
    /// Carries an account ID together with its new AccountStates value.
    /// </summary>
    public class AccountStateMessage : MessageBase
    {
        /// <summary>
        /// ID of account
        /// </summary>
        public Guid AccountId { get; set; }

        /// <summary>
        /// New state
        /// </summary>
        public AccountStates State { get; set; }
    }
}
