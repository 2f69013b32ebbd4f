using System.ComponentModel.DataAnnotations;

namespace SeldaFen.SystemConfiguration.Licenses.Events
{
    /// <summary>
    /// Contains information about a new license event
    /// </summary>
    public class NewLicenseEvent
    {
        /// <summary>
        /// Id of the <see cref="LicenseEvents"/> type
        /// </summary>
        /// <value>Id of the <see cref="LicenseEvents"/> type</value>
        [Required]
        public LicenseEvents EventId { get; set; }
    }
}
