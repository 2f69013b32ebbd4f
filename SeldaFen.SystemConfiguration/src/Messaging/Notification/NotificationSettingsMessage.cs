using MideZa.Core.MessageBroker;
using MideZa.Core.OpenApi;

namespace SeldaFen.SystemConfiguration.Messaging.Notification
{
    /// <summary>
    /// Message transmitted over a message bus containing information about the notification settings
    /// </summary>
    public class NotificationSettingsMessage : MessageBase
    {
        /// <summary>
        /// Unique ID of the notification setting
        /// </summary>
        public string NotificationSettingsId { get; set; }

        /// <summary>
        /// How many times this threshold can be exceeded during the period <see cref="PeriodDuration"/> before an alert is triggered
        /// </summary>
        public uint TimesExceeded { get; set; }
        
        /// <summary>
        /// How long the period is
        /// </summary>
        public uint PeriodDuration { get; set; }
        
        /// <summary>
        /// How long before two alerts of the same type can be sent
        /// </summary>
        public uint CooldownDuration { get; set; }

        /// <summary>
        /// Whether or not the notification setting is enabled
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// The date and time when the notification setting was last modified
        /// </summary>
        public System.DateTime LastModified { get; set; }
    }
}
