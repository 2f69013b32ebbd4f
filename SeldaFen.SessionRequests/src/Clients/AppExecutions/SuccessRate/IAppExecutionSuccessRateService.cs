/*
 * Declares three overloads of the per-environment success-rate query, each returning an
 * AppExecutionSuccessRate array. The second adds a TimeRanges window, and the third also requires
 * a non-nullable end time.
 */
using SeldaFen.SessionRequests.Dtos.AppExecutions.SuccessRate;
using MideZa.Core.Constants.Time;
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionRequests.Clients.AppExecutions.SuccessRate
{
    public interface IAppExecutionSuccessRateService
    {
        Task<AppExecutionSuccessRate[]> GetAppExecutionSuccessRateByEnvironment(Guid environmentId);

        Task<AppExecutionSuccessRate[]> GetAppExecutionSuccessRateByEnvironment(Guid environmentId, TimeRanges timeRange);

        Task<AppExecutionSuccessRate[]> GetAppExecutionSuccessRateByEnvironment(Guid environmentId, TimeRanges timeRange, DateTime to);
    }
}
