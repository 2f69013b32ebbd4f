/*
 * Input for changing a report schedule, checked through data annotations: Name is required and
 * limited to 64 characters, Description to 128, and notification settings are optional.
 */
using System.ComponentModel.DataAnnotations;
using SeldaFen.Environments.Reports.ReportNotifications;

namespace SeldaFen.Environments.Reports.ReportSchedules
{
    public class ReportScheduleUpdate
    {
        [Required]
        [MaxLength(64)]
        public string Name { get; set; }

        [MaxLength(128)]
        public string Description { get; set; }

        [Required]
        public bool IsDisabled { get; set; }

        public ReportNotificationUpdate ReportNotification { get; set; }
    }
}
