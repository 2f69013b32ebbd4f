using System;
using MideZa.Core.OpenApi;

namespace SeldaFen.SystemConfiguration.Licenses.Events
{
    /// <summary>
    /// License event contained in a license
    /// </summary>
    public class LicenseEvent
    {
        /// <summary>
        /// The unique class identifier of the <see cref="LicenseEvent"/>
        /// </summary>
        /// <value>The unique class identifier of the <see cref="LicenseEvent"/></value>
        public Guid LicenseId { get; set; }
        
        /// <summary>
        /// Id of the <see cref="LicenseEvents"/> type
        /// </summary>
        /// <value>Id of the <see cref="LicenseEvents"/> type</value>        
        public LicenseEvents EventId { get; set; }
    
        /// <summary>
        /// Created date/time of the license event
        /// </summary>
        /// <value>Created date/time of the license event</value>
        public DateTime Created { get; set; }
    }
}
