using System;

namespace SeldaFen.SystemConfiguration.Email.Test
{
    /// <summary>
    /// Response to the request for a test email request.
    /// </summary>
    public class NewTestEmailRequestResponse
    {
        /// <summary>
        /// The unique identifier for the request for the test email result.
        /// </summary>
        /// <value>The unique identifier for the request for the test email result.</value>
        public Guid RequestId { get; set; }
    }
}
