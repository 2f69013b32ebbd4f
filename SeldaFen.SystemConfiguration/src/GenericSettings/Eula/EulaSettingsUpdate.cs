using System.ComponentModel.DataAnnotations;

namespace SeldaFen.SystemConfiguration.GenericSettings.Eula
{
    /// <summary>
    /// Contains new End-user Licensing Agreement Settings that are getting updated.
    /// </summary>
    public class EulaSettingsUpdate
    {
        /// <summary>
        /// Whether or not the EULA has been agreed to.
        /// </summary>
        /// <value>Whether or not the EULA has been agreed to.</value>
        public bool Agreed { get; set; }
    }
}
