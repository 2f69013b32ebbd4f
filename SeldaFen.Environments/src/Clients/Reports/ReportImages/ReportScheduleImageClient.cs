/*
 * Lists the ids of the images stored for a report schedule, fetched as a string array from a fixed
 * path under that schedule.
 */
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Reports.ReportImages
{
    public class ReportScheduleImageClient : IReportScheduleImageClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ReportScheduleImageClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            _baseUrl = settings.Host;
            // The client null check runs after settings is read, so when both are null the
            // settings error is the one thrown.
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
        }

        /// <summary>
        /// Not async, so the empty-id ArgumentException is thrown at the call, before any task
        /// exists.
        /// </summary>
        public Task<string[]> GetImageIds(Guid reportScheduleId)
        {
            if (reportScheduleId == Guid.Empty)
            {
                throw new ArgumentException(nameof(reportScheduleId));
            }

            var url = GetUri(reportScheduleId);
            var uri = _baseUrl.Append(url);
            return _microServiceClient.Get<string[]>(uri);
        }

        private static string GetUri(Guid reportScheduleId)
        {
            return $"/api/reportSchedules/{reportScheduleId}/imageIds";
        }
    }
}
