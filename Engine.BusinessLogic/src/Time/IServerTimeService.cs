/*
 * Time service contract that also converts UTC times between the local clock and the server clock.
 */
using MideZa.Core.Time;
using System;

namespace Engine.BusinessLogic.Time
{
    public interface IServerTimeService : ITimeService
    {
        DateTime GetServerTimeFromLocalTime(DateTime utcTime);
        DateTime GetLocalTimeFromServerTime(DateTime utcTime);
    }
}
