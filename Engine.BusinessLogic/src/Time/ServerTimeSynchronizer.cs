/*
 * Measures how far the machine clock is from the server clock and exposes it as
 * TimeWithServerDifference, positive when the machine is ahead. SynchronizeTimeWithServer must be
 * called before the offset means anything; until then it is TimeSpan's default of zero. A warm-up
 * request runs first, then a second request is timed, and the server time is moved forward by half
 * the round trip before comparing. Any failure is logged, not rethrown, and resets the offset to
 * zero.
 */
using SeldaFen.SystemConfiguration.Clients.Time;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Engine.BusinessLogic.Time
{
    public class ServerTimeSynchronizer : IServerTimeSynchronizer
    {
        private readonly IServerTimeClient _serverTimeClient;
        private readonly ILogger<ServerTimeSynchronizer> _logger;

        /// <summary>
        /// Read by ServerTimeService on each conversion, so a new synchronization changes all later
        /// conversions.
        /// </summary>
        public TimeSpan TimeWithServerDifference { get; private set; }

        public ServerTimeSynchronizer(IServerTimeClient serverTimeClient, ILogger<ServerTimeSynchronizer> logger)
        {
            _serverTimeClient = serverTimeClient ?? throw new ArgumentNullException(nameof(serverTimeClient));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public async Task SynchronizeTimeWithServer()
        {
            try
            {
                // The offset is assigned only after a successful calculation, so a failed run
                // leaves it to HandleException to set zero.
                var timeDifference = await CalculateTimeDifference();
                Log(timeDifference);
                TimeWithServerDifference = timeDifference;
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        private async Task<TimeSpan> CalculateTimeDifference()
        {
            // The untimed warm-up call keeps first-call setup cost out of the measured round trip.
            await _serverTimeClient.GetServerTime(); //first call is slower due to initialization

            var watch = new Stopwatch();
            watch.Start();
            var serverTimeResult = await _serverTimeClient.GetServerTime();
            watch.Stop();

            var machineTime = DateTime.UtcNow;
            // Assumes the server stamped its time halfway through the trip. Example: a 200 ms
            // round trip, server reporting 12:00:00.000 and machine reading 12:00:00.600 give an
            // estimate of 12:00:00.100 and an offset of +0.5 s.
            var serverTimeTrip = serverTimeResult.CurrentTimeUtc.AddTicks(watch.Elapsed.Ticks / 2);
            return machineTime - serverTimeTrip;
        }

        private void Log(TimeSpan timeDifference)
        {
            var diff = $"{timeDifference.TotalSeconds:F3}";
            var diffNegated = $"{timeDifference.Negate().TotalSeconds:F3}";
            // An offset of exactly zero takes the "behind" branch and logs 0.000; the behind
            // message gets the negated, positive value.
            _logger.LogTrace(timeDifference > TimeSpan.Zero
                ? Resources.TextResources.Time.MachineAheadServerTime(diff)
                : Resources.TextResources.Time.MachineBehindServerTime(diffNegated));
        }

        private void HandleException(Exception exception)
        {
            if (exception != null)
                _logger.LogTrace(exception.Message);
            _logger.LogWarning(Resources.TextResources.Time.CannotSynchronizeTimeWithServer());
            // A zero offset makes ServerTimeService conversions return their input unchanged.
            TimeWithServerDifference = TimeSpan.Zero;
        }
    }
}
