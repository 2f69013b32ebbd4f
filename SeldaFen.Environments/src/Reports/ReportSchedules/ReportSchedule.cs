/*
 * A report schedule as read back: its id, name and description, the environment's id and name, how
 * often it runs, a disabled flag, its notification settings, and creation and last modification
 * times.
 */
using System;
using SeldaFen.Environments.Reports.ReportNotifications;

namespace SeldaFen.Environments.Reports.ReportSchedules
{
    public class ReportSchedule
    {
        public Guid ReportScheduleId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid EnvironmentId { get; set; }
        public string EnvironmentName { get; set; }
        public ScheduleFrequencies Frequency { get; set; }
        public bool IsDisabled { get; set; }
        public ReportNotification ReportNotification { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastModified { get; set; }

    }
}
