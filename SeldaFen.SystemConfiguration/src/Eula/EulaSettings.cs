namespace SeldaFen.SystemConfiguration.Eula
{
    /// <summary>
    /// Separate from the GenericSettings.Eula class of the same name.
    /// </summary>
    public class EulaSettings
    {
        /// <summary>
        /// Whether or not the EULA has been agreed to.
        /// </summary>
        public bool Agreed { get; set; }
    }
}
