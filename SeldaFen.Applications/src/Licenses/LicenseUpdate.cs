/*
 * Update payload for a license, carrying only the new application maximum.
 */
namespace SeldaFen.Applications.Licenses
{
    public class LicenseUpdate
    {
        public int MaxApplications { get; set; }
    }
}
