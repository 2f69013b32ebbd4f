/*
 * Reads and updates two retention settings, one for event data and one for raw data, through an
 * injected microservice client. Both kinds use the same DataRetentionSettings and update types and
 * differ only in their path. The EventDataUrl and RawDataUrl properties choose that path under the
 * Host captured at construction. Each get and update pair targets one path, so swapping a property
 * swaps which retention setting is touched.
 */
using SeldaFen.SystemConfiguration.Clients;
using SeldaFen.SystemConfiguration.GenericSettings.DataRetention;
using SeldaFen.SystemConfiguration.GenericSettings.EventDataRetention;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.DataRetention
{
    public sealed class DataRetentionClient : IDataRetentionClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        /// <summary>
        /// The property is expression-bodied, so a fresh Uri is built from the base on every access
        /// rather than stored.
        /// </summary>
        private Uri EventDataUrl => _baseUrl.Append("api/dataRetention/eventdata");

        private Uri RawDataUrl => _baseUrl.Append("api/dataRetention/rawdata");

        public DataRetentionClient(IMicroServiceClient microServiceClient, ISystemConfigurationClientSettings settings)
        {
            if (settings == null) { throw new ArgumentNullException("settings"); }

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException("microServiceClient");
            _baseUrl = settings.Host;
        }

        public async Task<DataRetentionSettings> GetEventDataRetention()
        {
            return await _microServiceClient.Get<DataRetentionSettings>(EventDataUrl);
        }

        public async Task UpdateEventDataRetention(DataRetentionSettingsUpdate dataRetentionSettingsUpdate)
        {
            // A null update is rejected before any request. Because the method is async, the
            // exception is reported through its returned task.
            if (dataRetentionSettingsUpdate == null) { throw new ArgumentNullException("dataRetentionSettingsUpdate"); }

            await _microServiceClient.Update(
                EventDataUrl,
                dataRetentionSettingsUpdate);
        }

        public async Task<DataRetentionSettings> GetRawDataRetention()
        {
            return await _microServiceClient.Get<DataRetentionSettings>(RawDataUrl);
        }

        public async Task UpdateRawDataRetention(DataRetentionSettingsUpdate rawDataRetentionSettingsUpdate)
        {
            // This carries the same check as the event data update, applied to the raw data path.
            if (rawDataRetentionSettingsUpdate == null) { throw new ArgumentNullException("rawDataRetentionSettingsUpdate"); }

            await _microServiceClient.Update(
                RawDataUrl,
                rawDataRetentionSettingsUpdate);
        }
    }
}
