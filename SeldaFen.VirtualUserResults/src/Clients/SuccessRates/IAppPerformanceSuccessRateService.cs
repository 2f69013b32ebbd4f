/*
 * Declares three overloads that request a performance success rate for one measurement of an
 * application in an environment, checked against a numeric limit. Each overload adds one argument
 * to the previous one, first a time range and then a "to" DateTime, so callers choose how much of
 * the window they fix.
 */
using SeldaFen.VirtualUserResults.Dtos;
using System;
using System.Threading.Tasks;
using MideZa.Core.Constants.Time;

namespace SeldaFen.VirtualUserResults.Clients.SuccessRates
{
    /// <summary>
    /// Contains endpoint-to request-mapping for all endpoints concerning application performance
    /// success rates
    /// </summary>
    public interface IAppPerformanceSuccessRateService
    {
        Task<PerformanceSuccessRate> GetPerformanceSuccessRate
        (
            Guid environmentId,
            Guid applicationId,
            string measurementId,
            double limit
        );

        Task<PerformanceSuccessRate> GetPerformanceSuccessRate
        (
            Guid environmentId,
            Guid applicationId,
            string measurementId,
            double limit,
            TimeRanges timeRange
        );

        Task<PerformanceSuccessRate> GetPerformanceSuccessRate
        (
            Guid environmentId,
            Guid applicationId,
            string measurementId,
            double limit,
            TimeRanges timeRange,
            DateTime to
        );
    }
}
