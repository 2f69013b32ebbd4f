/*
 * Broker message that identifies a single failure notification by its id.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Environments.FailureNotifications
{
    public class FailureNotificationMessage : MessageBase
    {
        public System.Guid FailureNotificationId { get; set; }
    }
}
