using SeldaFen.SystemConfiguration.GenericSettings.DataRetention;

namespace SeldaFen.SystemConfiguration.GenericSettings.EventDataRetention
{
    /// <summary>
    /// Information about the data retention policy for a specific data source.
    /// </summary>
    public class DataRetentionSettings : DataRetentionSettingsUpdate
    {
    }
}
