/*
 * Editable notification settings; cooldown duration and id are not part of it.
 */
namespace SeldaFen.Environments.Environments.Thresholds.Notifications
{
    public class ThresholdNotificationUpdate
    {
        public uint TimesExceeded { get; set; }

        public uint PeriodDuration { get; set; }

        public bool IsEnabled { get; set; }
    }
}
