using MideZa.Core.MessageBroker;
using MideZa.Core.OpenApi;

namespace SeldaFen.SystemConfiguration.Messaging.Email
{
    /// <summary>
    /// Message transmitted over a message bus containing information about the Email settings
    /// </summary>
    public class EmailSettingsMessage : MessageBase
    {
        /// <summary>
        /// Whether or not the Email setting is enabled
        /// </summary>
        public bool IsEnabled { get; set; }
    }
}
