/*
 * Queries licenses: all of them, one by id, those in any of several states, or the current one.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Licenses;

namespace SeldaFen.SystemConfiguration.Clients.Licenses
{
    public interface ILicenseClient
    {
        Task<License[]> GetLicenses();
        Task<License> GetLicenseById(Guid licenseId);
        Task<License[]> GetLicenses(LicenseStates[] states);
        Task<License> GetCurrentLicense();
        /// <summary>
        /// Also reports the validation state.
        /// </summary>
        Task<LicenseValidationState> GetLicenseValidationState();
        /// <summary>
        /// Adds a license from raw file bytes and the file name, and returns the new license's
        /// Guid.
        /// </summary>
        Task<Guid> AddLicense(byte[] content, string fileName);
    }
}
