using System.ComponentModel.DataAnnotations;

namespace MideZa.HttpClients
{
    /// <summary>
    /// Retry Policy settings.
    /// </summary>
    public class RetryPolicySettings
    {
        /// <summary>
        /// The maximum number of retries. 
        /// </summary>
        [Required]
        [Range(0, int.MaxValue)]
        public int MaxRetries { get; set; }

        /// <summary>
        /// The delay between each retry attempt
        /// </summary>
        [Required]
        [Range(0, int.MaxValue)]
        public int DelayInMs { get; set; }

        /// <summary>
        /// The maximum random jitter added to the delay of an attempt.
        /// </summary>
        [Required]
        [Range(0, int.MaxValue)]
        public int RetryJitterInMs { get; set; }

        /// <summary>
        /// The base used for exponential delay calculation.
        /// </summary>
        [Required]
        [Range(1, double.MaxValue)]
        public double ExponentialDelayBase { get; set; }
    }
}
