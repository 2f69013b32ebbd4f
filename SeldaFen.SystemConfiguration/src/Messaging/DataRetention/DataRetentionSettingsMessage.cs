using MideZa.Core.MessageBroker;

namespace SeldaFen.SystemConfiguration.Messaging.DataRetention
{
    /// <summary>
    /// Message transmitted over a message bus containing information about the retention policy settings
    /// </summary>
    public class DataRetentionSettingsMessage : MessageBase
    {
        /// <summary>
        /// Retention type that has its settings changed.
        /// </summary>
        public string RetentionType { get; set; }
        
        /// <summary>
        /// Retention in days
        /// </summary>
        public int RetentionInDays { get; set; }

        /// <summary>
        /// Whether or not the retention policy setting is enabled
        /// </summary>
        public bool IsEnabled { get; set; }
    }
}
