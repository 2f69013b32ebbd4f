using System.ComponentModel.DataAnnotations;

namespace MideZa.HttpClients
{
    /// <summary>
    /// Options for HttpClientLogger. The range keeps the warning threshold at one millisecond or
    /// more.
    /// </summary>
    public class LoggingSettings
    {
        /// <summary>
        /// When HTTP response times go over this threshold then a warning
        /// is logged instead of an information message
        /// </summary>
        [Range(1, int.MaxValue)]
        public int WarningThresholdInMilliseconds { get; set; }
    }
}
