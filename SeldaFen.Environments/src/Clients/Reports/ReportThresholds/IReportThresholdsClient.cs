using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Reports.ReportThresholds;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Reports.ReportThresholds
{
    /// <summary>
    /// Client interface for the report thresholds api
    /// </summary>
    public interface IReportThresholdsClient
    {
        /// <summary>
        /// Get report thresholds, with optional filtering
        /// </summary>
        /// <returns>Array of report thresholds</returns>
        Task<ReportThreshold[]> GetReportThresholds(ReportThresholdQuery queryParams = null);

        /// <summary>
        /// Gets an array of report thresholds for a specific schedule
        /// </summary>
        /// <returns>The report thresholds by report schedule.</returns>
        Task<ReportThreshold[]> GetReportThresholdsByReportSchedule(Guid reportScheduleId);

        /// <summary>
        /// Gets a specific report threshold
        /// </summary>
        /// <returns>The report threshold.</returns>
        /// <param name="reportThresholdId">Report threshold id</param>
        Task<ReportThreshold> GetReportThresholdById(Guid reportThresholdId);

        /// <summary>
        /// Creates a new report threshold
        /// </summary>
        /// <returns>Http response with id of the created item</returns>
        /// <param name="reportScheduleId">Report schedule id</param>
        /// <param name="newReportThreshold">New report threshold object</param>
        Task<IHttpCreationResponse<NewReportThresholdResponse>> CreateReportThreshold(Guid reportScheduleId, NewReportThreshold newReportThreshold);

        /// <summary>
        /// Updates the report threshold.
        /// </summary>
        /// <param name="reportThresholdId">Report threshold id</param>
        /// <param name="reportThresholdUpdate">Object with properties to update</param>
        Task UpdateReportThreshold(Guid reportThresholdId, ReportThresholdUpdate reportThresholdUpdate);

        /// <summary>
        /// Deletes a report threshold
        /// </summary>
        /// <param name="reportThresholdId">Report threshold id</param>
        Task DeleteReportThreshold(Guid reportThresholdId);
    }
}
