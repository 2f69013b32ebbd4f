/*
 * Editable threshold fields: enabled flag, value and notification settings; the type, measurement
 * and application are not part of it.
 */
using SeldaFen.Environments.Environments.Thresholds.Notifications;

namespace SeldaFen.Environments.Environments.Thresholds
{
    public class ThresholdUpdate
    {
        public bool IsEnabled { get; set; }

        public double Value { get; set; }

        public ThresholdNotificationUpdate Notification { get; set; }
    }
}
