/*
 * True only for the exact, case-sensitive connector id "desktop"; null gives false.
 */
namespace SeldaFen.Environments.Extensions
{
    public static class ScheduleTypesExtensions
    {
        public static bool NeedsDesktopSchedule(this string connectorId)
        {
            return connectorId == "desktop";
        }
    }
}
