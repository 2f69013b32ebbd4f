namespace SeldaFen.SystemConfiguration.NotificationSettings
{
    /// <summary>
    /// Contains the current notification settings.
    /// </summary>
    public class NotificationSettings : NotificationSettingsUpdate
    {
        /// <summary>
        /// Unique ID of the notification setting.
        /// </summary>
        public string NotificationSettingsId { get; set; }

        /// <summary>
        /// Cooldown in minutes before the Alert for a Single Event Threshold can be triggered again.
        /// </summary>
        /// <value>Cooldown in minutes before the Alert for a Single Event Threshold can be triggered again.</value>
        public uint CooldownDuration { get; set; }
        
        /// <summary>
        /// When the notification setting was last modified
        /// </summary>
        public System.DateTime LastModified { get; set; }
    }
}
