namespace SeldaFen.SystemConfiguration.GenericSettings.DataRetention
{
    /// <summary>
    /// Containing settings when updating or creating new retention policies.
    /// </summary>
    public class DataRetentionSettingsUpdate
    {
        /// <summary>
        /// The retention in days.
        /// </summary>
        /// <value>The retention in days.</value>
        public int RetentionInDays { get; set; }

        /// <summary>
        /// Flag that indicates whether or not this policy is enabled.
        /// </summary>
        /// <value>Whether or not this policy is enabled.</value>
        public bool IsEnabled { get; set; }
    }
}
