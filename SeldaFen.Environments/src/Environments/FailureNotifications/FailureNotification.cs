/*
 * Stored failure-notification rule for one environment. It holds its type, enabled flag and
 * last-modified time, plus three unsigned counters (times exceeded, period duration and cooldown
 * duration) that can never be negative.
 */
namespace SeldaFen.Environments.Environments.FailureNotifications
{
    using System;

    public class FailureNotification
    {
        public Guid FailureNotificationId { get; set; }

        public FailureNotificationTypes NotificationType { get; set; }

        public Guid EnvironmentId { get; set; }

        public uint TimesExceeded { get; set; }

        public uint PeriodDuration { get; set; }

        public uint CooldownDuration { get; set; }

        public bool IsEnabled { get; set; }

        public DateTime LastModified { get; set; }
    }
}
