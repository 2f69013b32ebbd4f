using System;
using System.Threading.Tasks;
using SeldaFen.SessionMetrics.SuccessRates;
using MideZa.Core.Constants.Time;
namespace SeldaFen.SessionMetrics.Clients.SuccessRates
{
    /// A reader use to fetch data to surface on the success rate widget.
    public interface ILoginTimeSuccessRateClient
    {
        /// Gets the success rate for login time performance over the last 24 hours.
        /// A day's success rate is decided on the average value.
        Task<SuccessRate> GetLoginTimePerformanceSuccessRate(Guid environmentId, double limit);
        /// A successrate based on the timerange given.
        Task<SuccessRate> GetLoginTimePerformanceSuccessRate(Guid environmentId, double limit, TimeRanges timeRange);
        /// A successrate based on the timerange given.
        Task<SuccessRate> GetLoginTimePerformanceSuccessRate(Guid environmentId, double limit, TimeRanges timeRange, DateTime to);
    }
}
