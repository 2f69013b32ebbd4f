namespace SeldaFen.SystemConfiguration.GenericSettings.ReleaseNotes
{
    /// <summary>
    /// Contains the setting of a Release Notes Settings.
    /// </summary>
    public class ReleaseNotesSettings
    {
        /// <summary>
        /// Whether or not the Release Notes has been shown to the user.
        /// </summary>
        /// <value>Whether or not the Release Notes has been shown to the user.</value>
        public bool HasBeenShown { get; set; }
    }
}
