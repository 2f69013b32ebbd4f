/*
 * Broker message carrying one threshold notification's settings for a threshold; the counts and
 * durations are unsigned, so they can never go negative.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Environments.Thresholds.Notifications
{
    public class ThresholdNotificationMessage : MessageBase
    {
        public System.Guid ThresholdNotificationId { get; set; }
        public System.Guid ThresholdId { get; set; }
        public uint TimesExceeded { get; set; }
        public uint PeriodDuration { get; set; }
        public uint CooldownDuration { get; set; }
        public bool IsEnabled { get; set; }
    }
}
