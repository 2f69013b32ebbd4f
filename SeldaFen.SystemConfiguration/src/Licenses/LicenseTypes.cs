/*
 * License kinds stored in one byte: grace, trial and full, numbered 1 to 3.
 */
namespace SeldaFen.SystemConfiguration.Licenses
{
    public enum LicenseTypes : byte
    {
        Grace = 1,
        Trial = 2,
        Full = 3
    }
}
