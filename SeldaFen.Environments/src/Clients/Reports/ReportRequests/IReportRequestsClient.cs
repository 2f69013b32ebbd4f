using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Reports.ReportRequests;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Reports.ReportRequests
{
    /// <summary>
    /// Client interface for the report requests api
    /// </summary>
    public interface IReportRequestsClient
    {
        /// <summary>
        /// Get a specific report request 
        /// </summary>
        /// <returns>The report request.</returns>
        /// <param name="requestId">Request id</param>
        Task<ReportRequest> GetReportRequestById(Guid requestId);

        /// <summary>
        /// Gets an array of report requests for a specific schedule
        /// </summary>
        /// <returns>The report requests by report schedule.</returns>
        Task<ReportRequest[]> GetReportRequestsByReportSchedule(Guid reportScheduleId);

        /// <summary>
        /// Creates a new report request
        /// </summary>
        /// <param name="reportScheduleId">Report schedule id</param>
        /// <returns>Http response with request id</returns>
        Task<IHttpCreationResponse<NewReportRequestResponse>> CreateReportRequest(
            Guid reportScheduleId);
    }
}
