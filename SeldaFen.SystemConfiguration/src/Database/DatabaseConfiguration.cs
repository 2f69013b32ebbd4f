using System;
using MideZa.Core.Security;

namespace SeldaFen.SystemConfiguration.Database
{
    /// <summary>
    /// Contains the configurations to an external service.
    /// </summary>
    public class DatabaseConfiguration
    {
        /// <summary>
        /// Whether or not this record contains the active configuration or the configuration that failed to connect to to an external service.
        /// </summary>
        public DatabaseConfigurationTypes ConfigurationType { get; set; }

        /// <summary>
        /// Remote database server name or ip address.
        /// </summary>
        /// <value>Remote database server name or ip address.</value>
        public string ServerName { get; set; }

        /// <summary>
        /// The port number to the external service.
        /// </summary>
        /// <value>The port number to the external service.</value>
        public int PortNumber { get; set; }

        /// <summary>
        /// The instance on the external service to read/write to.
        /// </summary>
        /// <value>The instance on the external service to read/write to.</value>
        public string InstanceName { get; set; }

        /// <summary>
        /// The database on the server that is going to be used.
        /// </summary>
        /// <value>The database on the server that is going to be used.</value>
        public string DatabaseName { get; set; }

        /// <summary>
        /// The username to connect to the service.
        /// </summary>
        /// <value>The username to connect to the service.</value>
        public string Username { get; set; }

        /// <summary>
        /// The password to connect to the service.
        /// </summary>
        /// <value>The password to connect to the service.</value>
        public string Password { get; set; }

        /// <summary>
        /// When this Database Containers record was created.
        /// </summary>
        /// <value>When this Database Containers record was created.</value>
        public DateTime Created { get; set; }

        /// <summary>
        /// When this Database containers record was last updated.
        /// </summary>
        /// <value>When this Database containers record was last updated.</value>
        public DateTime LastModified { get; set; }
    }
}
