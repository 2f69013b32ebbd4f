namespace SeldaFen.SystemConfiguration.GenericSettings.ReleaseNotes
{
    /// <summary>
    /// Contains new Release Notes Settings that are getting updated.
    /// </summary>
    public class ReleaseNotesSettingsUpdate : ReleaseNotesSettings
    {
    }
}
