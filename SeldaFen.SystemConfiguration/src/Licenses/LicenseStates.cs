/*
 * License states stored in one byte and numbered 3 to 6; lower values are unnamed.
 */
namespace SeldaFen.SystemConfiguration.Licenses
{
    public enum LicenseStates : byte
    {
        Candidate = 3,
        Licensed = 4,
        Expired = 5,
        Replaced = 6
    }
}
