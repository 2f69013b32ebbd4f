/*
 * Input for changing a report notification's enabled flag and recipient.
 */
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.Environments.Reports.ReportNotifications
{
    public class ReportNotificationUpdate
    {
        [Required]
        public bool IsEnabled { get; set; }

        public string Recipient{ get; set; }
    }
}
