/*
 * Broker message carrying a threshold's full state: its type, environment, measurement, enabled
 * flag, value and last modification time. ApplicationId is nullable, so a threshold may carry no
 * application.
 */
using SeldaFen.Environments.Environments.Thresholds;
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Environments.Thresholds
{
    public class ThresholdMessage : MessageBase
    {
        public System.Guid ThresholdId { get; set; }
        public ThresholdTypes ThresholdType { get; set; }
        public System.Guid EnvironmentId { get; set; }
        public System.Guid? ApplicationId { get; set; }
        public string MeasurementId { get; set; }
        public bool IsEnabled { get; set; }
        public double Value { get; set; }
        public System.DateTime LastModified { get; set; }
    }
}
