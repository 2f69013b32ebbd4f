using System;

namespace SeldaFen.Accounts.Requests
{
    /// <summary>
    /// Response after creating a request
    /// </summary>
    public class NewAccountRequestResponse
    {
        /// <summary>
        /// ID of new account request
        /// </summary>
        public Guid AccountRequestId { get; set; }
    }
}
