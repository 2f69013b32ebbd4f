/*
 * Lists, fetches and updates notification settings through an injected microservice client.
 * Entries are addressed by string ids appended to the notificationsettings path, which sits under
 * the Host captured at construction. GetUrl builds the collection path and GetUrlById the entry
 * path.
 */
using SeldaFen.SystemConfiguration.Clients;
using SeldaFen.SystemConfiguration.NotificationSettings;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients.Notification
{
    public class NotificationSettingsClient : INotificationSettingsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public NotificationSettingsClient(IMicroServiceClient microServiceClient, ISystemConfigurationClientSettings settings)
        {
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException("microServiceClient");
            _baseUrl = settings.Host;
        }

        /// <summary>
        /// The element type is fully qualified because, inside this namespace, the simple name
        /// NotificationSettings resolves to the SeldaFen.SystemConfiguration.NotificationSettings
        /// namespace rather than to the class.
        /// </summary>
        public async Task<SeldaFen.SystemConfiguration.NotificationSettings.NotificationSettings[]> GetAllNotificationSettings()
        {
            return
                await _microServiceClient.Get<SeldaFen.SystemConfiguration.NotificationSettings.NotificationSettings
                    []>(_baseUrl.Append(GetUrl()));
        }

        public async Task<SeldaFen.SystemConfiguration.NotificationSettings.NotificationSettings> GetNotificationSettingsById(string notificationSettingsId)
        {
            return
                 await _microServiceClient.Get<SeldaFen.SystemConfiguration.NotificationSettings.NotificationSettings>(_baseUrl.Append(GetUrlById(notificationSettingsId)));
        }

        public async Task UpdateNotificationSettings(string notificationSettingsId, NotificationSettingsUpdate notificationSettingsUpdate)
        {
            // Null, empty or whitespace-only ids are rejected here, so an update path always has a
            // non-blank id after the final slash. Because the method is async, these exceptions
            // arrive through the returned task.
            if (string.IsNullOrWhiteSpace(notificationSettingsId)) { throw new ArgumentException("notificationSettingsId"); }
            if (notificationSettingsUpdate == null) { throw new ArgumentNullException("notificationSettingsUpdate"); }
           
            await _microServiceClient.Update(
                _baseUrl.Append(GetUrlById(notificationSettingsId)),
                notificationSettingsUpdate);
        }

        private static string GetUrl()
        {
            return "/api/notificationsettings";
        }

        private static string GetUrlById(string notificationSettingsId)
        {
            // The id is joined as given. For example, the id email gives
            // /api/notificationsettings/email, and no escaping is applied here.
            return string.Concat("/api/notificationsettings/", notificationSettingsId);
        }
    }
}
