using System;
using System.Threading.Tasks;
using SeldaFen.SessionMetrics.SuccessRates;
using MideZa.Core.Constants.Time;
namespace SeldaFen.SessionMetrics.Clients.SuccessRates
{
    /// A reader use to fetch data to surface on the success rate widget.
    public interface ILatencySuccessRateClient
    {
        /// Gets the success rate of a single environment over the last 24 hours.
        /// The environment identifier
        /// The time boundary of latency day boundary [ms]
        /// A day's success rate is decided on the worst observation.
        /// One 'bad' observations render the service to be of subpar quality.
        Task<SuccessRate> GetLatencyPerformanceSuccessRate(Guid environmentId, double limit);
        /// The environment identifier
        /// The time boundary of latency in milliseconds
        /// The time range to be interpreted
        /// The success rates based on the limit given and the timerange. Can have different forms of where its filtered by the obtained timerange. 
        Task<SuccessRate> GetLatencyPerformanceSuccessRate(Guid environmentId, double limit, TimeRanges timeRange);
        /// <summary>
        /// Same as the overload above, with an explicit end point for the time range. The limit is
        /// the latency boundary in milliseconds, as in the other overloads.
        /// </summary>
        Task<SuccessRate> GetLatencyPerformanceSuccessRate(Guid environmentId, double limit, TimeRanges timeRange, DateTime to);
    }
}
