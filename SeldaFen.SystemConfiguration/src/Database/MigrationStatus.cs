namespace SeldaFen.SystemConfiguration.Database
{
    /// <summary>
    /// Information about the migration status of the database configuration.
    /// </summary>
    public class MigrationStatus
    {
        /// <summary>
        /// If the migration is currently in progress.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Verbose English status of what the Migration is currently doing.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Error message if there were errors during migration or loading.
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
