using System;
using MideZa.Core.MessageBroker;
using MideZa.Core.OpenApi;

namespace SeldaFen.SystemConfiguration.Messaging.Licenses
{
    /// <summary>
    /// Message transmitted over a message bus containing information about the status of the license
    /// </summary>
    public class LicenseStateMessage : MessageBase
    {
        /// <summary>
        /// Unique strings used to distinguish a License from each other
        /// </summary>
        public Guid LicenseId { get; set; }
    }
}
