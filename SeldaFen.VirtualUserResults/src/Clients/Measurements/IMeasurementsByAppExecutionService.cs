/*
 * Declares adding a measurement under an app execution, and fetching one by that execution's Guid
 * and a string measurement id.
 */
using SeldaFen.VirtualUserResults.Dtos.Measurements;
using System;
using System.Threading.Tasks;

namespace SeldaFen.VirtualUserResults.Clients.Measurements
{
    public interface IMeasurementsByAppExecutionService
    {
        Task AddMeasurementByAppExecution(Guid appExecutionId, NewMeasurement newMeasurement);

        Task<Measurement> GetMeasurementById(Guid appExecutionId, string measurementId);
    }
}
