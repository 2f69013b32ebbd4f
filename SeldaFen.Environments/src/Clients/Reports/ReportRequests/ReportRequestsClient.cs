/*
 * Reads report requests by id or by report schedule, and starts new ones for a schedule. Requests
 * are addressed two ways: by their own id under /api/reportRequests, or as a collection under
 * their schedule, which is also where new requests are created. Every method rejects an empty id
 * with an "Id is not set" message before contacting the service.
 */
using SeldaFen.Environments.Reports.ReportImages;
using SeldaFen.Environments.Reports.ReportRequests;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Reports.ReportRequests
{
    public class ReportRequestsClient : IReportRequestsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ReportRequestsClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
        }

        /// <summary>
        /// Returns the client's task directly, so the id check throws at the call rather than
        /// inside the task.
        /// </summary>
        public Task<ReportRequest> GetReportRequestById(Guid requestId)
        {
            if (requestId == Guid.Empty)
            {
                throw new ArgumentException("Id is not set", nameof(requestId));
            }

            var url = GetReportRequestUri(requestId);
            var uri = _baseUrl.Append(url);
            return _microServiceClient.Get<ReportRequest>(uri);
        }

        public Task<ReportRequest[]> GetReportRequestsByReportSchedule(Guid reportScheduleId)
        {
            if (reportScheduleId == Guid.Empty)
            {
                throw new ArgumentException("Id is not set", nameof(reportScheduleId));
            }

            var url = GetReportRequestUriByReportSchedule(reportScheduleId);
            var uri = _baseUrl.Append(url);
            return _microServiceClient.Get<ReportRequest[]>(uri);
        }

        /// <summary>
        /// The body is a default-constructed ReportRequest, so the schedule is identified only by
        /// the path. The creation response is handed back whole, carrying its
        /// NewReportRequestResponse.
        /// </summary>
        public Task<IHttpCreationResponse<NewReportRequestResponse>> CreateReportRequest(Guid reportScheduleId)
        {
            if (reportScheduleId == Guid.Empty)
            {
                throw new ArgumentException("Id is not set", nameof(reportScheduleId));
            }

            var url = GetReportRequestUriByReportSchedule(reportScheduleId);
            var uri = _baseUrl.Append(url);

            return _microServiceClient.Create<ReportRequest, NewReportRequestResponse>(uri, new ReportRequest());
        }

        /// <summary>
        /// Shared by the list read and creation, which differ only in the client call made on this
        /// path.
        /// </summary>
        private static string GetReportRequestUriByReportSchedule(Guid reportScheduleId)
        {
            return $"/api/reportSchedules/{reportScheduleId}/reportRequests";
        }

        private static string GetReportRequestUri(Guid requestId)
        {
            return $"/api/reportRequests/{requestId}";
        }
    }
}
