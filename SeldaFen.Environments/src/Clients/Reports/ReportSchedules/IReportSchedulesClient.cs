using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;
using SeldaFen.Environments.Clients.Schedules;
using SeldaFen.Environments.Reports.ReportSchedules;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Reports.ReportSchedules
{
    /// <summary>
    /// Client interface for the report schedules api
    /// </summary>
    public interface IReportSchedulesClient
    {
        /// <summary>
        /// Gets a array of report schedules for a specific environment
        /// </summary>
        /// <returns>The report schedules by environment.</returns>
        Task<ReportSchedule[]> GetReportSchedulesByEnvironment(Guid environmentId);

        /// <summary>
        /// Gets a array of report schedules for a specific environment, filtered on enabled/disabled
        /// </summary>
        /// <returns>The report schedules by environment and status.</returns>
        Task<ReportSchedule[]> GetReportSchedulesByEnvironment(Guid environmentId, bool isDisabled);

        /// <summary>
        /// Gets a specific report schedule for a specific environment
        /// </summary>
        /// <returns>The report schedule.</returns>
        Task<ReportSchedule> GetReportScheduleById(Guid reportScheduleId);

        /// <summary>
        /// Gets all report schedules 
        /// </summary>
        /// <returns>The all report schedules.</returns>
        Task<ReportSchedule[]> GetAllSchedules();
        /// <summary>
        /// Gets all report schedules, filtered on enabled/disabled
        /// </summary>
        /// <returns>The all report schedules.</returns>
        Task<ReportSchedule[]> GetAllSchedules(bool isDisabled);
        /// <summary>
        /// Gets all report schedules with different sorting and paging options
        /// </summary>
        /// <returns>The all report schedules.</returns>
        Task<ResultSet<ReportSchedule>> GetAllSchedules(
            ReportScheduleSortKey orderBy,
            SortOrder direction,
            int count,
            int offset,
            bool includeTotalCount,
            bool isDisabled);

        /// <summary>
        /// Creates a report schedule for a specific environment
        /// </summary>
        /// <param name="environmentId">Environment id where the report schedule should be created</param>
        /// <param name="newReportSchedule">New report schedule object</param>
        /// <returns>Http response with id of the created item</returns>
        Task<IHttpCreationResponse<NewReportScheduleResponse>> CreateReportSchedule(
            Guid environmentId, NewReportSchedule newReportSchedule);

        /// <summary>
        /// Updates a report schedule
        /// </summary>
        /// <param name="reportScheduleId">Report schedule id</param>
        /// <param name="reportScheduleUpdate">Object with properties to update</param>
        Task UpdateReportSchedule(Guid reportScheduleId, ReportScheduleUpdate reportScheduleUpdate);

        /// <summary>
        /// Deletes a report schedule
        /// </summary>
        /// <param name="reportScheduleId">Report schedule id</param>
        Task DeleteReportSchedule(Guid reportScheduleId);
    }
}
