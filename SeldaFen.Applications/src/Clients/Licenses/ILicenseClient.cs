/*
 * Gets and replaces the license; there is no create or delete.
 */
using System.Threading.Tasks;
using SeldaFen.Applications.Licenses;

namespace SeldaFen.Applications.Clients.Licenses
{
    public interface ILicenseClient
    {
        Task<License> GetLicense();
        Task UpdateLicense(LicenseUpdate licenseUpdate);
    }
}
