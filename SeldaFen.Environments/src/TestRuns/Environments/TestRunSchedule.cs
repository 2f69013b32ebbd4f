/*
 * Schedule settings carried with a test run: the schedule id, app test email options and the
 * restart-on-complete flag.
 */
namespace SeldaFen.Environments.TestRuns.Environments
{
    public class TestRunSchedule
    {
        public System.Guid ScheduleId { get; set; }
        public bool IncludeSuccessfulApplications { get; set; }
        public bool IsEmailEnabled { get; set; }
        public string EmailRecipient { get; set; }
        public bool RestartOnComplete { get; set; }
    }
}
