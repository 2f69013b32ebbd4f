/*
 * Downloads the current system logs as a file through an injected microservice client, from the
 * systemLogs path under the configured Host.
 */
using System;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients.Logs
{
    public class SystemLogClient : ISystemLogClient
    {
        private readonly IMicroServiceClient _httpClient;
        private readonly Uri _baseUri;

        public SystemLogClient(IMicroServiceClient httpClient, ISystemConfigurationClientSettings settings)
        {
            if (ReferenceEquals(httpClient, null)) { throw new ArgumentNullException("httpClient"); }
            if (settings == null) { throw new ArgumentNullException("settings"); }
            // Host is checked as well as settings, so a missing address fails at construction
            // rather than on the first download.
            if (settings.Host == null) { throw new ArgumentNullException("Host"); }

            _httpClient = httpClient;
            _baseUri = settings.Host;
        }

        public Task<DownloadedFile> GetCurrentLogs() => _httpClient.DownloadFile(GetLogsUri());

        private Uri GetLogsUri() => _baseUri.Append("/api/systemLogs");
    }
}
