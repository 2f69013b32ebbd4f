/*
 * Internal or external database configuration; the default value 0 matches neither member.
 */
namespace SeldaFen.SystemConfiguration.Database
{
    public enum DatabaseConfigurationTypes
    {
        Internal = 1,
        External = 2
    }
}
