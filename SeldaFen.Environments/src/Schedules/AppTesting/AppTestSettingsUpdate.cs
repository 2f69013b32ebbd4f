/*
 * Input for app test settings: the same fields as AppTestSettings, without the schedule id.
 */
namespace SeldaFen.Environments.Schedules.AppTesting
{
    public class AppTestSettingsUpdate
    {
        public bool IncludeSuccessfulApplications { get; set; }
        public bool IsEmailEnabled { get; set; }
        public string EmailRecipient { get; set; }
    }
}
