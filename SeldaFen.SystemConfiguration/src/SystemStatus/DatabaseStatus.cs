namespace SeldaFen.SystemConfiguration.SystemStatus
{
    /// <summary>
    /// Contains the connection status with the remote host.
    /// </summary>
    public class DatabaseStatus
    {
        /// <summary>
        /// Gets or sets the state of database connection.
        /// </summary>
        /// <value>
        /// The state of database connection.
        /// </value>
        public DatabaseStates State { get; set; }

        /// <summary>
        /// Message returned by database with information about failed connections.
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
