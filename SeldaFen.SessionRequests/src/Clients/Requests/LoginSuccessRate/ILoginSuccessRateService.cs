/*
 * Declares one login success-rate query per environment and TimeRanges window. The DTO is fully
 * qualified because the bare name LoginSuccessRate resolves to this namespace.
 */
using SeldaFen.SessionRequests.Dtos.Requests;
using MideZa.Core.Constants.Time;
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionRequests.Clients.Requests.LoginSuccessRate
{
    public interface ILoginSuccessRateService
    {
        Task<Dtos.Requests.LoginSuccessRate> GetLoginSuccessRateByEnvironment(Guid environmentId, TimeRanges timeRange, DateTime? to = null);
    }
}
