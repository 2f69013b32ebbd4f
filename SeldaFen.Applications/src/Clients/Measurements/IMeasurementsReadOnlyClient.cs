/*
 * Reads measurements as string arrays, either across an application or for one script.
 */
using System;
using System.Threading.Tasks;

namespace SeldaFen.Applications.Clients.Measurements
{
    public interface IMeasurementsReadOnlyClient
    {
        Task<string[]> GetMeasurementsByApplication(Guid applicationId);

        Task<string[]> GetMeasurementsByScript(Guid scriptId);
    }
}
