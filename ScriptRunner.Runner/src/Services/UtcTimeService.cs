/*
 * Supplies the current time in UTC through ITimeService.
 */
using System;

namespace ScriptRunner.Runner.Services
{
    public class UtcTimeService : ITimeService
    {
        public DateTime GetCurrentTime()
        {
            return DateTime.UtcNow;
        }
    }
}
