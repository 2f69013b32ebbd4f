/*
 * Creation body for a threshold: its type, an optional application id, the measurement id, an
 * enabled flag, a numeric value and the notification settings to create with it.
 */
using SeldaFen.Environments.Environments.Thresholds.Notifications;

namespace SeldaFen.Environments.Environments.Thresholds
{
    using System;

    public class NewThreshold
    {
        public ThresholdTypes ThresholdType { get; set; }

        public Guid? ApplicationId { get; set; }

        public string MeasurementId { get; set; }

        public bool IsEnabled { get; set; }

        public double Value { get; set; }

        public NewThresholdNotification Notification { get; set; }
    }
}
