/*
 * License lifecycle events stored in one byte; the default 0 names no member.
 */
namespace SeldaFen.SystemConfiguration.Licenses.Events
{
    public enum LicenseEvents : byte
    {
        Apply = 1,
        Expire = 2,
        Replace = 3
    }
}
