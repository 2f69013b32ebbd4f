/*
 * Schedule kinds numbered 1 to 6, so the default zero names no member.
 */
namespace SeldaFen.Environments.Schedules
{
    public enum ScheduleTypes
    {
        Desktop = 1,
        Interval = 2,
        ConcurrentSessions = 3,
        Load = 4,
        ApplicationTest = 5,
        DesktopApplicationTest = 6
    }
}
