using System;
using MideZa.Core.OpenApi;

namespace SeldaFen.SystemConfiguration.Licenses
{
    /// <summary>
    /// Response to posting a new License.
    /// </summary>
    public class NewLicenseResponse
    {
        /// <summary>
        /// The unique class identifier for a <see cref="License"/>.
        /// </summary>
        /// <value>The unique class identifier for a <see cref="License"/>.</value>
        public Guid LicenseId { get; set; }
    }
}
