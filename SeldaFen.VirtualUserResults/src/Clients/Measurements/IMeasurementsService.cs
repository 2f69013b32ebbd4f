using System;
using System.Threading.Tasks;
using SeldaFen.VirtualUserResults.Dtos;
using SeldaFen.VirtualUserResults.Dtos.Measurements;
using MideZa.Core.Constants.Time;
using MideZa.Core.Storage;

namespace SeldaFen.VirtualUserResults.Clients.Measurements
{
    /// <summary>
    /// Contains endpoint-to request-mapping for all endpoints concerning measurements
    /// </summary>
    public interface IMeasurementsService
    {
        /// <summary>
        /// Get a result set of measurements
        /// </summary>
        /// <param name="queryParams">(optional)</param>
        Task<Measurement[]> GetMeasurements(MeasurementQuery queryParams = null);

        /// <summary>
        /// Get a result set of measurements
        /// </summary>
        /// <param name="timeRange">(required)</param>
        /// <param name="queryParams">(optional)</param>
        Task<Measurement[]> GetMeasurements
        (
            TimeRanges timeRange,
            MeasurementQuery queryParams = null
        );

        /// <summary>
        /// Get a result set of measurements
        /// </summary>
        /// <param name="timeRange">(required)</param>
        /// <param name="to">(required)</param>
        /// <param name="queryParams">(optional)</param>
        Task<Measurement[]> GetMeasurements
        (
            TimeRanges timeRange,
            DateTime to,
            MeasurementQuery queryParams = null
        );

        /// <summary>
        /// Same return type as GetMeasurementKeys; only the environment id argument differs.
        /// </summary>
        Task<MeasurementKey[]> GetMeasurementKeysByEnvironment(Guid environmentId);

        Task<MeasurementKey[]> GetMeasurementKeys();

        /// <summary>
        /// maxToDelete defaults to 50000 when omitted, the same default as
        /// ISessionsService.DeleteOldSessions.
        /// </summary>
        Task DeleteOldMeasurements(DateTime dateLimit, int maxToDelete = 50000);

        /// <summary>
        /// Unlike the other overloads, this returns a ResultSet rather than an array, takes
        /// explicit paging through count and offset, and lets from and to each be null.
        /// </summary>
        Task<ResultSet<Measurement>> GetMeasurements
        (
            DateTime? from,
            DateTime? to,
            MeasurementQuery queryParams,
            SortOrder direction,
            int count,
            int offset,
            bool includeTotalCount
        );
    }
}
