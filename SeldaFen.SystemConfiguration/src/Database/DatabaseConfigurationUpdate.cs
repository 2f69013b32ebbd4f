namespace SeldaFen.SystemConfiguration.Database
{
    /// <summary>
    /// Configurations to an external service.
    /// </summary>
    public class DatabaseConfigurationUpdate
    {
        /// <summary>
        /// Whether or not this record contains the active configuration or the configuration that failed to connect to to an external service.
        /// </summary>
        public DatabaseConfigurationTypes ConfigurationType { get; set; }

        /// <summary>
        /// Database server name or ip address to connect to.
        /// </summary>
        /// <value>Database server name or ip address to connect to.</value>
        public string ServerName { get; set; }

        /// <summary>
        /// The port number that the database server listens to.
        /// </summary>
        /// <value>The port number that the database server listens to.</value>
        public int PortNumber { get; set; }

        /// <summary>
        /// The instance on the database server to connect to. Use "MSSQLSERVER" for default instance.
        /// </summary>
        /// <value>The instance on the database server to connect to. Use "MSSQLSERVER" for default instance.</value>
        public string InstanceName { get; set; }

        /// <summary>
        /// The database on the instance to connect to.
        /// </summary>
        /// <value>The database on the instance to connect to.</value>
        public string DatabaseName { get; set; }

        /// <summary>
        /// The username to authenticate against the database server to connect.
        /// </summary>
        /// <value>The username to authenticate against the database server to connect.</value>
        public string Username { get; set; }

        /// <summary>
        /// The password to authenticate against the database server to connect.
        /// </summary>
        /// <value>The password to authenticate against the database server to connect.</value>
        public string Password { get; set; }

        /// <summary>
        /// Whether or not to ignore warnings when what you are trying to do is dangerous.
        /// </summary>
        /// <value>Whether or not to ignore warnings when what you are trying to do is dangerous.</value>
        public bool IgnoreWarnings { get; set; }
    }
}
