/*
 * Editable part of a failure notification; cooldown duration is not included.
 */
namespace SeldaFen.Environments.Environments.FailureNotifications
{
    public class FailureNotificationUpdate
    {
        public uint TimesExceeded { get; set; }

        public uint PeriodDuration { get; set; }

        public bool IsEnabled { get; set; }
    }
}
