/*
 * Lists, reads and updates notification settings keyed by string ids, such as the
 * NotificationSettingIds constants.
 */
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.NotificationSettings;

namespace SeldaFen.SystemConfiguration.Clients.Notification
{
    public interface INotificationSettingsClient
    {
        /// <summary>
        /// The type name is qualified because inside this namespace a bare NotificationSettings
        /// would resolve to the namespace, not the type.
        /// </summary>
        Task<NotificationSettings.NotificationSettings[]> GetAllNotificationSettings();
        Task<NotificationSettings.NotificationSettings> GetNotificationSettingsById(string notificationSettingsId);
        Task UpdateNotificationSettings(string notificationSettingsId, NotificationSettingsUpdate notificationSettingsUpdate);
    }
}
