using System;

namespace SeldaFen.Accounts.Accounts.Events
{
    /// <summary>
    /// An account event
    /// </summary>
    public class AccountEvent
    {
        /// <summary>
        /// ID of account event
        /// </summary>
        public Guid EventId { get; set; }

        /// <summary>
        /// ID of account
        /// </summary>
        public Guid AccountId { get; set; }

        /// <summary>
        /// Name of event
        /// </summary>
        public AccountEvents EventType { get; set; }

        /// <summary>
        /// Date and time when event was created
        /// </summary>
        public DateTime Created { get; set; }
    }
}
