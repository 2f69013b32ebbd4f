/*
 * Stored notification settings of a threshold: an id, an enabled flag and unsigned counts for
 * times exceeded, period duration and cooldown duration.
 */
namespace SeldaFen.Environments.Environments.Thresholds.Notifications
{
    using System;

    public class ThresholdNotification
    {
        public Guid ThresholdNotificationId { get; set; }

        public uint TimesExceeded { get; set; }

        public uint PeriodDuration { get; set; }

        public uint CooldownDuration { get; set; }

        public bool IsEnabled { get; set; }
    }
}
