/*
 * Stored notification settings for one report schedule: enabled flag, recipient, and creation and
 * last modification times.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.Environments.Reports.ReportNotifications
{
    public class ReportNotification
    {
        public Guid ReportNotificationId { get; set; }
        public Guid ReportScheduleId { get; set; }

        [Required]
        public bool IsEnabled { get; set; }

        public string Recipient{ get; set; }
        public DateTime Created { get; set; }
        public DateTime LastModified { get; set; }
    }
}
