using System.ComponentModel.DataAnnotations;

namespace SeldaFen.SystemConfiguration.GenericSettings.Eula
{
    /// <summary>
    /// Contains the setting of a End-user Licensing Agreement.
    /// </summary>
    public class EulaSettings : EulaSettingsUpdate
    {
    }
}
