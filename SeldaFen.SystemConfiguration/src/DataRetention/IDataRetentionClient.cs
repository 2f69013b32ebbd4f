/*
 * Gets and updates two separate retention settings, event data and raw data. Both use the same
 * settings and update types, so only the method name chooses which setting is read or written.
 */
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.GenericSettings.DataRetention;
using SeldaFen.SystemConfiguration.GenericSettings.EventDataRetention;

namespace SeldaFen.SystemConfiguration.DataRetention
{
    public interface IDataRetentionClient
    {
        Task<DataRetentionSettings> GetEventDataRetention();
        Task UpdateEventDataRetention(DataRetentionSettingsUpdate dataRetentionSettingsUpdate);
        Task<DataRetentionSettings> GetRawDataRetention();
        Task UpdateRawDataRetention(DataRetentionSettingsUpdate dataRetentionSettingsUpdate);
    }
}
