/*
 * License validity stored in one byte: 1 is valid, 2 invalid, and 0 unnamed.
 */
namespace SeldaFen.SystemConfiguration.Licenses
{
    public enum LicenseValidationStates : byte
    {
        Valid = 1,
        Invalid = 2
    }
}
