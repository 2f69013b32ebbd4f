using System;
using System.Threading.Tasks;

namespace Engine.BusinessLogic.Time
{
    /// <summary>
    /// For example, local 12:00:00 plus a difference of +00:00:05 gives server time 12:00:05.
    /// </summary>
    public interface IServerTimeSynchronizer
    {
        Task SynchronizeTimeWithServer();

        /// <summary>
        /// The difference between local utc time and server utc time. => LocalTime + TimeWithServerDifference => ServerTime
        /// </summary>
        TimeSpan TimeWithServerDifference { get; }
    }
}
