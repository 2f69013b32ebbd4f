using System;

namespace SeldaFen.SystemConfiguration.Time
{
    /// <summary>
    /// Returns the current server time.
    /// </summary>
    public class ServerTime
    {
        /// <summary>
        /// The current UTC time on the server.
        /// </summary>
        public DateTime CurrentTimeUtc { get; set; }
    }
}
