/*
 * Reads and updates email settings through an injected microservice client, with both calls aimed
 * at the same settings path under the Host captured at construction. One instance serves both its
 * full and its read-only interface, so read-only consumers reach GetEmailSettings on the same
 * object.
 */
using MideZa.Core.Extensions.Uris;
using System;
using MideZa.Core.MicroServiceClients;
using SeldaFen.SystemConfiguration.Email;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients.Email
{
    public sealed class EmailSettingsClient : IEmailSettingsClient, IEmailSettingsReadOnlyClient
    {
        private const string Url = "/api/email/settings";

        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public EmailSettingsClient(IMicroServiceClient microServiceClient, ISystemConfigurationClientSettings settings)
        {
            if (settings == null) { throw new ArgumentNullException("settings"); }

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException("microServiceClient");
            _baseUrl = settings.Host;
        }

        public async Task<EmailSettings> GetEmailSettings()
        {
            return await _microServiceClient.Get<EmailSettings>(_baseUrl.Append(Url));
        }

        public async Task UpdateEmailSettings(EmailSettingsUpdate emailSettingsUpdate)
        {
            // A null update is rejected before any request. Because the method is async, the
            // exception reaches the caller through the returned task.
            if (emailSettingsUpdate == null) { throw new ArgumentNullException("emailSettingsUpdate"); }

            await _microServiceClient.Update(
                _baseUrl.Append(Url),
                emailSettingsUpdate);
        }
    }
}
