/*
 * Contract supplying the current time; it is registered with UtcTimeService.
 */
using System;

namespace ScriptRunner.Runner.Services
{
    public interface ITimeService
    {
        DateTime GetCurrentTime();
    }
}
