/*
 * Contract for thresholds: list them with an optional query filter, create one under an
 * environment, and read, update or delete one by threshold id; ThresholdsClient implements it.
 */
using SeldaFen.Environments.Environments.Thresholds;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Environments
{
    public interface IThresholdsClient
    {
        Task<Threshold[]> GetAll(ThresholdQuery query = null);
        Task<Threshold> GetById(Guid thresholdId);
        Task<NewThresholdResponse> Create(Guid environmentId, NewThreshold newThreshold);
        Task Update(Guid thresholdId, ThresholdUpdate thresholdUpdate);
        Task Delete(Guid thresholdId);
    }
}
