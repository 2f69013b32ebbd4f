/*
 * Lists, fetches and adds events that belong to one license, which is always addressed by the
 * license's Guid.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Licenses.Events;
using MideZa.Core.MicroServiceClients;
namespace SeldaFen.SystemConfiguration.Clients.Licenses.Events
{
    public interface ILicenseEventClient
    {
        Task<LicenseEvent[]> GetLicenseEventsByLicense(Guid licenseId);
        /// <summary>
        /// The event is selected by its LicenseEvents value within the given license, not by a
        /// separate event id.
        /// </summary>
        Task<LicenseEvent> GetLicenseEventById(Guid licenseId, LicenseEvents eventId);
        Task<IHttpCreationResponse> AddLicenseEvent(NewLicenseEvent newLicenseEvent, Guid licenseId);
    }
}
