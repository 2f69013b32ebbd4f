/*
 * Stored threshold for one environment: its type, measurement id, numeric value, enabled flag,
 * last-modified time and notification settings. ApplicationId is nullable.
 */
namespace SeldaFen.Environments.Environments.Thresholds
{
    using System;
    using SeldaFen.Environments.Environments.Thresholds.Notifications;

    public class Threshold
    {
        public Guid ThresholdId { get; set; }

        public ThresholdTypes ThresholdType { get; set; }

        public Guid EnvironmentId { get; set; }

        public Guid? ApplicationId { get; set; }

        public string MeasurementId { get; set; }

        public bool IsEnabled { get; set; }

        public double Value { get; set; }

        public DateTime LastModified { get; set; }

        public ThresholdNotification Notification { get; set; }
    }
}
