/*
 * Broker message identifying one report threshold by its id.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Reports.ReportThresholds
{
    public class ReportThresholdMessage : MessageBase
    {
        public System.Guid ReportThresholdId { get; set; }
    }
}
