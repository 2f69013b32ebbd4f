/*
 * Database connection outcome, either connected or failed; the default 0 names neither.
 */
namespace SeldaFen.SystemConfiguration.SystemStatus
{
    public enum DatabaseStates
    {
        Connected = 1,
        Failed = 2
    }
}
