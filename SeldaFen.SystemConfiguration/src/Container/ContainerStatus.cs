using System;
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.SystemConfiguration.Container
{
    /// <summary>
    /// Contains the status of a microservice container.
    /// </summary>
    public class ContainerStatus
    {
        /// <summary>
        /// The name of the microservice container.
        /// </summary>
        /// <value>The name of the microservice container.</value>
        [Required]
        [MaxLength(128)]
        public string Name { get; set; }

        /// <summary>
        /// The current status of the microservice container.
        /// </summary>
        /// <value>The current status of the microservice container.</value>
        [Required]
        [MaxLength(64)]
        public string Status { get; set; }

        /// <summary>
        /// The date and time in utc that was last heartbeat was received.
        /// </summary>
        /// <value>The date and time in utc that was last heartbeat was received.</value>
        public DateTime LastHeartbeat { get; set; }

        /// <summary>
        /// The uptime of the microservice container measured in minutes.
        /// </summary>
        /// <value>The uptime of the microservice container measured in minutes</value>
        public int Uptime { get; set; }

        /// <summary>
        /// The average CPU load percentage of the microservice container.
        /// </summary>
        /// <value>The average CPU load percentage of the microservice container.</value>
        public int CpuLoadPerc { get; set; }

        /// <summary>
        /// The average Memory load percentage of the microservice container.
        /// </summary>
        /// <value>The average Memory load percentage of the microservice container.</value>
        public int MemLoadPerc { get; set; }

        /// <summary>
        /// Number of requests per minute.
        /// </summary>
        /// <value>Number of requests per minute.</value>
        public int RequestsPerMinute { get; set; }

        /// <summary>
        /// The link to the microservice container so it can be connected to.
        /// </summary>
        /// <value>The link to the microservice container so it can be connected to.</value>
        public string Link { get; set; }
    }
}
