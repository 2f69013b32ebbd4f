/*
 * Contract for reading the license and applying a LicenseUpdate to it; neither call takes an id.
 */
using SeldaFen.Environments.Licenses;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Licenses
{
    public interface ILicenseClient
    {
        Task<License> GetLicense();
        Task UpdateLicense(LicenseUpdate licenseUpdate);
    }
}
