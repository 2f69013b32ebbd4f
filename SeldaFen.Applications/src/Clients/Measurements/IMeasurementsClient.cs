/*
 * Adds replacing a script's measurements to the read contract; writes are keyed by script only.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.Measurements;

namespace SeldaFen.Applications.Clients.Measurements
{
    public interface IMeasurementsClient : IMeasurementsReadOnlyClient
    {
        Task UpdateMeasurements(Guid scriptId, MeasurementsUpdate measurementsUpdate);
    }
}
