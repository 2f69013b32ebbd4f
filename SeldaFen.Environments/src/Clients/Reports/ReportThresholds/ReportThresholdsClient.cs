/*
 * Wraps the report-threshold endpoints: each call becomes a path on the configured host and is
 * passed to a shared microservice client. Listing by schedule and creation place thresholds under
 * a report schedule. Reading, updating and deleting use a flat path keyed by the threshold id. The
 * unscoped listing takes an optional query object, and GetQueryParams flattens it into a
 * dictionary that holds only the filters that are set. Only the host and the client are kept, both
 * captured once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Reports.ReportThresholds;

namespace SeldaFen.Environments.Clients.Reports.ReportThresholds
{
    public sealed class ReportThresholdsClient : IReportThresholdsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ReportThresholdsClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
        }
       
        #region IReportThresholdsClient

        /// <summary>
        /// query may be null or omitted; GetQueryParams then returns an empty dictionary, so the
        /// request goes out with no filter entries.
        /// </summary>
        public Task<SeldaFen.Environments.Reports.ReportThresholds.ReportThreshold[]> GetReportThresholds(ReportThresholdQuery query = null)
        {
            var allReportThresholdsUri = GetAllUri();
            var uri = _baseUrl.Append(allReportThresholdsUri);

            Dictionary<string, object> queryParams = GetQueryParams(query);

            return _microServiceClient.Get<SeldaFen.Environments.Reports.ReportThresholds.ReportThreshold[]>(uri, queryParams);
        }

        public Task<SeldaFen.Environments.Reports.ReportThresholds.ReportThreshold[]> GetReportThresholdsByReportSchedule(Guid reportScheduleId)
        {
            // An empty schedule id is refused before any path is built.
            if (reportScheduleId == Guid.Empty) throw new ArgumentException(nameof(reportScheduleId));

            var reportThresholdsByReportScheduleUri = GetByReportScheduleUrl(reportScheduleId);
            var uri = _baseUrl.Append(reportThresholdsByReportScheduleUri);

            return _microServiceClient.Get<SeldaFen.Environments.Reports.ReportThresholds.ReportThreshold[]>(uri);
        }
        
        public Task<SeldaFen.Environments.Reports.ReportThresholds.ReportThreshold> GetReportThresholdById(Guid reportThresholdId)
        {
            if (reportThresholdId == Guid.Empty) throw new ArgumentException(nameof(reportThresholdId));

            var singleItemUri = GetSingleItemUri(reportThresholdId);
            var uri = _baseUrl.Append(singleItemUri);
            
            return _microServiceClient.Get<SeldaFen.Environments.Reports.ReportThresholds.ReportThreshold>(uri);
        }
        
        public Task<IHttpCreationResponse<NewReportThresholdResponse>> CreateReportThreshold(Guid reportScheduleId, NewReportThreshold newReportThreshold)
        {
            if (reportScheduleId == Guid.Empty) throw new ArgumentException(nameof(reportScheduleId));
            if (newReportThreshold == null) throw new ArgumentNullException(nameof(newReportThreshold));

            // Creation uses the schedule-scoped path, the same one
            // GetReportThresholdsByReportSchedule reads, so the owning schedule is named in the
            // URL.
            var reportThresholdByReportScheduleUri = GetByReportScheduleUrl(reportScheduleId);
            var uri = _baseUrl.Append(reportThresholdByReportScheduleUri);

            return _microServiceClient.Create<NewReportThreshold,NewReportThresholdResponse>(uri, newReportThreshold);
        }
        
        public Task UpdateReportThreshold(Guid reportThresholdId, ReportThresholdUpdate reportThresholdUpdate)
        {
            if (reportThresholdId == Guid.Empty) throw new ArgumentException(nameof(reportThresholdId));
            if (reportThresholdUpdate == null) throw new ArgumentNullException(nameof(reportThresholdUpdate));

            // Update and delete address the threshold by its own id, with no schedule segment.
            var singleItemUri = GetSingleItemUri(reportThresholdId);
            var uri = _baseUrl.Append(singleItemUri);
            
            return _microServiceClient.Update(uri, reportThresholdUpdate);
        }
        
        public Task DeleteReportThreshold(Guid reportThresholdId)
        {
            if (reportThresholdId == Guid.Empty) throw new ArgumentException(nameof(reportThresholdId));

            var singleItemUri = GetSingleItemUri(reportThresholdId);
            var uri = _baseUrl.Append(singleItemUri);
            
            return _microServiceClient.Delete(uri);
        }
        #endregion
        
        #region Private members
        
        /// <summary>
        /// Builds the filter dictionary one key at a time and adds an entry only when that filter
        /// has a value. A null query yields an empty dictionary, never null. For example, a query
        /// with ReportScheduleId and ReportThresholdType set and the rest null yields two entries:
        /// reportScheduleId and reportThresholdType. The keys are fixed strings, so renaming a
        /// property does not change what is sent.
        /// </summary>
        private static Dictionary<string, object> GetQueryParams(ReportThresholdQuery query)
        {
            var queryParams = new Dictionary<string, object>();

            if (query != null)
            {
                if (query.ReportScheduleId.HasValue)
                {
                    // The nullable is added as it is; boxing a nullable that has a value stores
                    // the underlying value, so no null is put into the dictionary here.
                    queryParams.Add("reportScheduleId", query.ReportScheduleId);
                }
            }
            if (query != null)
            {
                if (query.ApplicationId.HasValue)
                {
                    queryParams.Add("applicationId", query.ApplicationId);
                }
            }
            // MeasurementId is tested against null directly rather than through HasValue, and the
            // null-conditional operator makes this single test also cover a null query.
            if (query?.MeasurementId != null)
            {
                queryParams.Add("measurementId", query.MeasurementId);
            }
            if (query != null)
            {
                if (query.ReportThresholdType.HasValue)
                {
                    queryParams.Add("reportThresholdType", query.ReportThresholdType);
                }
            }
            return queryParams;
        }
        
        /// <summary>
        /// Schedule-scoped collection path, shared by the listing by schedule and by creation.
        /// </summary>
        private static string GetByReportScheduleUrl(Guid reportScheduleId)
        {
            return $"/api/reportSchedules/{reportScheduleId}/reportThresholds";
        }
        
        private static string GetSingleItemUri(Guid reportThresholdId)
        {
            return $"/api/reportThresholds/{reportThresholdId}";
        }
        
        private static string GetAllUri()
        {
            return "/api/reportThresholds";
        }
        #endregion
    }
}
