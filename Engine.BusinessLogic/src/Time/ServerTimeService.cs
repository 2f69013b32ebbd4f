/*
 * Converts between machine and server UTC time using the offset the server time synchronizer
 * measured, as machine time minus server time. Until a synchronization succeeds that offset is
 * zero, so conversions return their input. For example, with the machine 2 s ahead, 10:00:02 local
 * maps to 10:00:00 server, and back again.
 */
using System;
using MideZa.Core.Time;

namespace Engine.BusinessLogic.Time
{
    public class ServerTimeService : IServerTimeService, ITimeService
    {
        private readonly IServerTimeSynchronizer _serverTimeSynchronizer;
        public ServerTimeService(IServerTimeSynchronizer serverTimeSynchronizer)
        {
            _serverTimeSynchronizer = serverTimeSynchronizer ?? throw new ArgumentNullException(nameof(serverTimeSynchronizer));
        }

        /// <summary>
        /// Gives "now" on the server's clock rather than the machine's.
        /// </summary>
        public DateTime GetCurrentTime()
        {
            return GetServerTimeFromLocalTime(DateTime.UtcNow);
        }

        public DateTime GetServerTimeFromLocalTime(DateTime utcTime)
        {
            return utcTime - _serverTimeSynchronizer.TimeWithServerDifference;
        }

        public DateTime GetLocalTimeFromServerTime(DateTime utcTime)
        {
            return utcTime + _serverTimeSynchronizer.TimeWithServerDifference;
        }
    }
}
