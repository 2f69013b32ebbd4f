using System;
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.SystemConfiguration.Email.Test
{
    /// <summary>
    /// Result of the test trigger
    /// </summary>
    public class NewTestEmailResponse
    {
        /// <summary>
        /// Unique identifier to find the email containers configuration test result.
        /// </summary>
        [Required]
        public Guid RequestId { get; set; }
        
        /// <summary>
        /// Whether or not the email connection was successful.
        /// </summary>
        [Required]
        public bool Successful { get; set; }

        /// <summary>
        /// Error message if the email connection fails.
        /// </summary>
        [Required]
        public string Message { get; set; }
    }
}
