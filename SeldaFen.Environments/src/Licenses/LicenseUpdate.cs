/*
 * Update body that sets the maximum number of sessions.
 */
namespace SeldaFen.Environments.Licenses
{
    public class LicenseUpdate
    {
        public int MaxSessions { get; set; }
    }
}
