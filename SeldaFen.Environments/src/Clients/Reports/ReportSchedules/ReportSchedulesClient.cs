/*
 * Builds request paths for report schedules, appends them to the configured host and hands them to
 * a shared microservice client, which does all the transport work. Each public method checks its
 * identifiers, picks one of four path helpers and forwards the call. The client keeps no state
 * between calls beyond the host and the client captured at construction. Listing and creation
 * reach schedules through their environment. Reading, updating and deleting address a schedule
 * directly by its id. The filtered and paged listings differ from the plain ones only in the
 * query-parameter dictionary passed along.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;
using SeldaFen.Environments.Reports.ReportSchedules;

namespace SeldaFen.Environments.Clients.Reports.ReportSchedules
{
    /// <summary>
    /// Holds no mutable state after construction, so one instance can serve calls for any
    /// environment or schedule.
    /// </summary>
    public sealed class ReportSchedulesClient : IReportSchedulesClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        /// <summary>
        /// Host read from settings once in the constructor; every request path below is appended to
        /// it, so a later change to settings.Host is not seen by this instance.
        /// </summary>
        private readonly Uri _baseUrl;

        public ReportSchedulesClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            // Settings is checked before Host is read, because reading Host from a null reference
            // would throw a less informative NullReferenceException.
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
        }
        #region IReportSchedulesClient
        /// <inheritdoc/>
        public Task<IHttpCreationResponse<NewReportScheduleResponse>> CreateReportSchedule(Guid environmentId, NewReportSchedule newReportSchedule)
        {
            // An empty environment id is refused here, before any path is built or any request is
            // sent.
            if (environmentId == Guid.Empty) throw new ArgumentException("Id is not set", nameof(environmentId));
            if (newReportSchedule == null) throw new ArgumentNullException(nameof(newReportSchedule));
            // Creation uses the same environment-scoped collection path that the unfiltered
            // environment listing reads from.
            var createReportScheduleUrl = GetByEnvironmentUrl(environmentId);
            var uri = _baseUrl.Append(createReportScheduleUrl);

            return _microServiceClient.Create<NewReportSchedule,NewReportScheduleResponse>(uri, newReportSchedule);
        }

        /// <inheritdoc/>
        public Task UpdateReportSchedule(Guid reportScheduleId,ReportScheduleUpdate reportScheduleUpdate)
        {
            if (reportScheduleId == Guid.Empty) throw new ArgumentException("Id is not set", nameof(reportScheduleId));
            if (reportScheduleUpdate == null) throw new ArgumentNullException(nameof(reportScheduleUpdate));
            // Update, delete and the single fetch all address the schedule by its own id, with no
            // environment segment in the path.
            var updateReportScheduleUrl = GetSingleItemUri(reportScheduleId);
            var uri = _baseUrl.Append(updateReportScheduleUrl);

            return _microServiceClient.Update(uri, reportScheduleUpdate);
        }

        /// <inheritdoc/>
        public Task DeleteReportSchedule(Guid reportScheduleId)
        {
            if (reportScheduleId == Guid.Empty) throw new ArgumentException("Id is not set", nameof(reportScheduleId));
            var deleteReportScheduleUrl = GetSingleItemUri(reportScheduleId);
            var uri = _baseUrl.Append(deleteReportScheduleUrl);

            return _microServiceClient.Delete(uri);
        }

        /// <inheritdoc/>
        public Task<ReportSchedule[]> GetReportSchedulesByEnvironment(Guid environmentId)
        {
            if (environmentId == Guid.Empty) throw new ArgumentException("Id is not set", nameof(environmentId));
            var allReportSchedulesUrl = GetByEnvironmentUrl(environmentId);
            var uri = _baseUrl.Append(allReportSchedulesUrl);

            return _microServiceClient.Get<ReportSchedule[]>(uri);
        }

        /// <inheritdoc/>
        public Task<ReportSchedule> GetReportScheduleById(Guid reportScheduleId)
        {
            if (reportScheduleId == Guid.Empty) throw new ArgumentException("Id is not set", nameof(reportScheduleId));
            var allReportSchedulesUrl = GetSingleItemUri(reportScheduleId);
            var uri = _baseUrl.Append(allReportSchedulesUrl);

            return _microServiceClient.Get<ReportSchedule> (uri);
        }
        
        /// <inheritdoc/>
        public Task<ReportSchedule[]> GetReportSchedulesByEnvironment(Guid environmentId, bool isDisabled)
        {
            if (environmentId == Guid.Empty) throw new ArgumentException("Id is not set", nameof(environmentId));

            // The dictionary holds a single entry keyed isDisabled; both true and false are sent
            // explicitly, which is what separates this overload from the one without the flag.
            Dictionary<string,object> queryParams = new Dictionary<string, object>
            {
                ["isDisabled"] = isDisabled
            };

            var allReportSchedulesUrl = GetByEnvironmentUrl(environmentId);
            var uri = _baseUrl.Append(allReportSchedulesUrl);

            return _microServiceClient.Get<ReportSchedule[]>(uri, queryParams);
        }

        /// <inheritdoc/>
        public Task<ReportSchedule[]> GetAllSchedules()
        {
            var allReportSchedulesUrl = GetAllUri();
            var uri = _baseUrl.Append(allReportSchedulesUrl);

            return _microServiceClient.Get<ReportSchedule[]>(uri);
        }

        /// <inheritdoc/>
        public Task<ReportSchedule[]> GetAllSchedules(bool isDisabled)
        {
            // Same flag as the environment overload, but sent against the path that is not scoped
            // to an environment.
            Dictionary<string,object> queryParams = new Dictionary<string, object>
            {
                ["isDisabled"] = isDisabled
            };
            
            var allReportSchedulesUrl = GetAllUri();
            var uri = _baseUrl.Append(allReportSchedulesUrl);

            return _microServiceClient.Get<ReportSchedule[]>(uri, queryParams);
        }

        /// <summary>
        /// Paged and sorted listing against the v2 path; it returns a ResultSet rather than a bare
        /// array. count and offset are forwarded unchecked, so zero or negative values reach the
        /// service exactly as given. The orderBy and direction enum values are boxed as objects and
        /// left to the microservice client to format.
        /// </summary>
        public Task<ResultSet<ReportSchedule>> GetAllSchedules(
            ReportScheduleSortKey orderBy, 
            SortOrder direction, 
            int count, 
            int offset, 
            bool includeTotalCount,
            bool isDisabled)
        {
            Dictionary<string,object> queryParams = new Dictionary<string, object>
            {
                ["isDisabled"] = isDisabled,
                ["orderBy"] = orderBy,
                ["direction"] = direction,
                ["count"] = count,
                ["offset"] = offset,
                ["includeTotalCount"] = includeTotalCount
            };
            
            var allReportSchedulesUrl = GetAllUriV2();
            var uri = _baseUrl.Append(allReportSchedulesUrl);

            return _microServiceClient.Get<ResultSet<ReportSchedule>>(uri, queryParams);
        }
        #endregion

        #region Private members

        /// <summary>
        /// Environment-scoped collection path. Interpolation formats the Guid in its default D
        /// style, so the path has the form /api/environments/{hyphenated guid}/reportSchedules.
        /// </summary>
        private static string GetByEnvironmentUrl(Guid environmentId)
        {
            return $"/api/environments/{environmentId}/reportSchedules";
        }

        /// <summary>
        /// Single-schedule path shared by update, delete and GetReportScheduleById.
        /// </summary>
        private static string GetSingleItemUri(Guid scheduleId)
        {
            return $"/api/reportSchedules/{scheduleId}";
        }

        private static string GetAllUri()
        {
            return "/api/reportSchedules";
        }
        
        /// <summary>
        /// Versioned counterpart of GetAllUri, used in this class only by the paged overload.
        /// </summary>
        private static string GetAllUriV2()
        {
            return "/api/v2/reportSchedules";
        }
        #endregion
    }
}
