/*
 * Reads and updates release notes settings through an injected microservice client, both against
 * the single releaseNotes path under the Host captured at construction. Reads return
 * ReleaseNotesSettings, and writes send ReleaseNotesSettingsUpdate.
 */
using SeldaFen.SystemConfiguration.Clients;
using SeldaFen.SystemConfiguration.GenericSettings.ReleaseNotes;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients.GenericSettings.LastReleaseNoteDisplayed
{
    public sealed class LastReleaseNoteDisplayedClient : ILastReleaseNoteDisplayedClient
    {
        private const string Url = "api/releaseNotes";

        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public LastReleaseNoteDisplayedClient(IMicroServiceClient microServiceClient, ISystemConfigurationClientSettings settings)
        {
            if (settings == null) { throw new ArgumentNullException("settings"); }

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException("microServiceClient");
            _baseUrl = settings.Host;
        }

        public async Task<ReleaseNotesSettings> GetReleaseNotes()
        {
            return await _microServiceClient.Get<ReleaseNotesSettings>(_baseUrl.Append(Url));
        }

        public async Task UpdateReleaseNotes(ReleaseNotesSettingsUpdate releaseNotesSettingsUpdate)
        {
            // A null update is rejected before any request. Because the method is async, the
            // exception reaches the caller through the returned task, not at the call itself.
            if (releaseNotesSettingsUpdate == null) { throw new ArgumentNullException("releaseNotesSettingsUpdate"); }

            await _microServiceClient.Update(
                _baseUrl.Append(Url),
                releaseNotesSettingsUpdate);
        }
    }
}
