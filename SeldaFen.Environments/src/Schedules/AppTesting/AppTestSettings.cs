/*
 * Per-schedule app test settings: whether successful applications are included, whether email is
 * enabled, and its recipient.
 */
using System;

namespace SeldaFen.Environments.Schedules.AppTesting
{
    public class AppTestSettings
    {
        public Guid ScheduleId { get; set; }
        public bool IncludeSuccessfulApplications { get; set; }
        public bool IsEmailEnabled { get; set; }
        public string EmailRecipient { get; set; }
    }
}
