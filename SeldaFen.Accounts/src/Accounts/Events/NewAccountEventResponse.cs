using System;

namespace SeldaFen.Accounts.Accounts.Events
{
    /// <summary>
    /// Response after posting an account event
    /// </summary>
    public class NewAccountEventResponse
    {
        /// <summary>
        /// ID of the newly created event
        /// </summary>
        public Guid EventId { get; set; }
    }
}
