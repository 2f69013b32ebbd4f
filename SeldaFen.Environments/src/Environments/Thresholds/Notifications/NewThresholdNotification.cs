/*
 * Same fields as ThresholdNotificationUpdate, under a separate name used for creation.
 */
namespace SeldaFen.Environments.Environments.Thresholds.Notifications
{
    public class NewThresholdNotification : ThresholdNotificationUpdate
    {
    }
}
