/*
 * Known notification setting ids as compile-time string constants, which the notification settings
 * client takes as plain strings.
 */
namespace SeldaFen.SystemConfiguration.NotificationSettings
{
    public static class NotificationSettingIds
    {
        public const string LauncherOffLine = "LauncherOffline";
        public const string AccountDisabled = "AccountDisabled";
        public const string DatabaseConnectionError = "DatabaseConnectionError";
    }
}
