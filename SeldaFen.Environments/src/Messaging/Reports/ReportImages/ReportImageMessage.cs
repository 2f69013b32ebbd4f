/*
 * Broker message pairing an image id with a report schedule id.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Reports.ReportImages
{
    public class ReportImageMessage : MessageBase
    {
        public System.Guid ReportScheduleId { get; set; }
        public string ImageId { get; set; }
    }
}
