using System;
using MideZa.Core.OpenApi;

namespace SeldaFen.SystemConfiguration.Licenses
{
    /// <summary>
    /// Contains a license.
    /// </summary>
    public class License
    {
        /// <summary>
        /// Unique strings used to distinguish a License from each other
        /// </summary>
        public Guid LicenseId { get; set; }

        /// <summary>
        /// Name of the licensee
        /// </summary>
        public string LicensedTo { get; set; }

        /// <summary>
        /// Name of the company
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// Email of the licensee
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Expiration date of the license
        /// </summary>
        public DateTime ExpireTime { get; set; }

        /// <summary>
        /// Type of <see cref="LicenseTypes"/> given to customer
        /// </summary>
        public LicenseTypes LicenseType { get; set; }

        /// <summary>
        /// State of the <see cref="LicenseStates"/> if it's active or deactivated
        /// </summary>
        public LicenseStates LicenseState { get; set; }

        /// <summary>
        /// Max Sessions that are allowed per hour. -1 means unlimited.
        /// </summary>
        public int MaxSessions { get; set; }

        /// <summary>
        /// Max Applications that are allowed. -1 means unlimited
        /// </summary>
        public int MaxApplications { get; set; }
    }
}
