/*
 * EULA event kinds; only agreement exists, and the default 0 names no member.
 */
namespace SeldaFen.SystemConfiguration.Eula
{
    public enum EulaEvents
    {
        Agree = 1
    }
}
