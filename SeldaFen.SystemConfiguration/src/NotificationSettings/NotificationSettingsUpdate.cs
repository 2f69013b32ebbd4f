namespace SeldaFen.SystemConfiguration.NotificationSettings
{
    /// <summary>
    /// Contains new notification settings that need to be updated.
    /// </summary>
    public class NotificationSettingsUpdate
    {
        /// <summary>
        /// Number of times the Event Threshold can be exceeded during the Event Threshold Period before the Email Alert is triggered.
        /// </summary>
        /// <value>Number of times the Event Threshold can be exceeded during the Event Threshold Period before the Email Alert is triggered.</value>
        public uint TimesExceeded { get; set; }
        
        /// <summary>
        /// The length in minutes on which the Event Threshold is monitored before an alert is triggered.
        /// </summary>
        /// <value>The length in minutes on which the Event Threshold is monitored before an alert is triggered.</value>
        public uint PeriodDuration { get; set; }
        
        /// <summary>
        /// Whether or not receiving notifications is enabled.
        /// </summary>
        public bool IsEnabled { get; set; }
    }
}
