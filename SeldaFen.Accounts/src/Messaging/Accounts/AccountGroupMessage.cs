using MideZa.Core.MessageBroker;
using System;

namespace SeldaFen.Accounts.Messaging.Accounts
{
    /// <summary>
    /// Adds only the group ID to the MessageBase fields.
    /// </summary>
    public class AccountGroupMessage : MessageBase
    {
        /// <summary>
        /// ID of account group
        /// </summary>
        public Guid GroupId { get; set; }
    }
}
