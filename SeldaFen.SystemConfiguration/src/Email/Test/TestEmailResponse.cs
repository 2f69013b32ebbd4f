using System;

namespace SeldaFen.SystemConfiguration.Email.Test
{
    /// <summary>
    /// Result of the test trigger.
    /// </summary>
    public class TestEmailResponse
    {
        /// <summary>
        /// Unique identifier to find the Email containers configuration test result.
        /// </summary>
        public Guid RequestId { get; set; }

        /// <summary>
        /// Whether or not the Email connection was successful.
        /// </summary>
        public bool Successful { get; set; }

        /// <summary>
        /// Error message if the Email connection fails.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// When this Email Test Response was created.
        /// </summary>
        public DateTime Created { get; set; }
    }
}
