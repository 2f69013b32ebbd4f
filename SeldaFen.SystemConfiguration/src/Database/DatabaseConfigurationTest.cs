using System.ComponentModel.DataAnnotations;

namespace SeldaFen.SystemConfiguration.Database
{
    /// <summary>
    /// Contains test configurations to the database.
    /// </summary>
    public class DatabaseConfigurationTest
    {
        /// <summary>
        /// Remote database server name or ip address to connect to.
        /// </summary>
        /// <value>Remote database server name or ip address to connect to.</value>
        [Required]
        [MaxLength(512)]
        public string ServerName { get; set; }

        /// <summary>
        /// The port number that the remote database server listens to.
        /// </summary>
        /// <value>The port number that the remote database server listens to.</value>
        public int PortNumber { get; set; }

        /// <summary>
        /// The instance on the remote database server to connect to.
        /// </summary>
        /// <value>The instance on the remote database server to connect to.</value>
        [Required]
        [MaxLength(512)]
        public string InstanceName { get; set; }

        /// <summary>
        /// The database on the instance to connect to.
        /// </summary>
        /// <value>The database on the instance to connect to.</value>
        [Required]
        [MaxLength(512)]
        public string DatabaseName { get; set; }

        /// <summary>
        /// The username to authenticate against the remote database server to connect.
        /// </summary>
        /// <value>The username to authenticate against the remote database server to connect.</value>
        [Required]
        [MaxLength(512)]
        public string Username { get; set; }

        /// <summary>
        /// The password to authenticate against the remote database server to connect.
        /// </summary>
        /// <value>The password to authenticate against the remote database server to connect.</value>
        [Required]
        [MaxLength(512)]
        public string Password { get; set; }
    }
}
