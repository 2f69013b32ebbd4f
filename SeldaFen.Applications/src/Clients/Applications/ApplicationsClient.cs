/*
 * Exposes the application catalogue of the same service as typed async calls over the injected
 * IMicroServiceClient, joining fixed paths onto the settings host. Single applications and their
 * credentials live under /api/applications/{id}, which GetByIdUrl builds. The full list can be
 * fetched either unpaged from the v1 path or paged and sorted from the v2 path. Every call that
 * takes an id rejects Guid.Empty, and every call that takes a body rejects null, before any
 * request is made.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SeldaFen.Applications.Applications;
using SeldaFen.Applications.ApplicationCredentials;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;

namespace SeldaFen.Applications.Clients.Applications
{
    public sealed class ApplicationsClient : IApplicationsClient
    {
        private const string ApplicationsBaseUrl = "/api/applications";
        /// <summary>
        /// Used only by the paged listing; every other call, including the single-item ones, stays
        /// on the v1 path.
        /// </summary>
        private const string ApplicationsV2BaseUrl = "/api/v2/applications";
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public ApplicationsClient(IMicroServiceClient microServiceClient, IApplicationsClientSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }
        public async Task<Application[]> GetAllApplications()
        {
            return await _microServiceClient.Get<Application[]>(_baseUrl.Append(ApplicationsBaseUrl));
        }

        /// <summary>
        /// Not async, so the task from Get is returned directly. The five sort and paging values go
        /// to Get as a name/value dictionary, and how they are rendered into the request is left to
        /// the microservice client.
        /// </summary>
        public Task<ResultSet<Application>> GetAllApplications(ApplicationSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount)
        {
            return _microServiceClient.Get<ResultSet<Application>>(_baseUrl.Append(ApplicationsV2BaseUrl),
                new Dictionary<string, object>
                {
                    { "orderBy", orderBy }, 
                    { "direction", direction }, 
                    { "count", count }, 
                    { "offset", offset },
                    { "includeTotalCount", includeTotalCount }
                });
        }

        public async Task<Application> GetApplicationById(Guid applicationId)
        {
            if (applicationId == Guid.Empty) throw new ArgumentException(nameof(applicationId));
            var url = GetByIdUrl(applicationId);
            return await _microServiceClient.Get<Application>(_baseUrl.Append(url));
        }

        public async Task<Credentials> GetCredentialsById(Guid applicationId)
        {
            if (applicationId == Guid.Empty) throw new ArgumentException(nameof(applicationId));
            // Returns a single Credentials from /api/applications/{id}/credentials, the bare path
            // that ApplicationCredentialsClient extends with environment and account segments.
            var url = GetByIdUrl(applicationId) + "/credentials";
            return await _microServiceClient.Get<Credentials>(_baseUrl.Append(url));
        }

        public async Task<IHttpCreationResponse<NewApplicationResponse>> CreateApplication(NewApplication newApplication)
        {
            if (newApplication == null) throw new ArgumentNullException(nameof(newApplication));
            // Uses the two-type Create overload, so the response carries a typed
            // NewApplicationResponse along with the creation result.
            return await _microServiceClient.Create<NewApplication, NewApplicationResponse>(_baseUrl.Append(ApplicationsBaseUrl), newApplication);
        }

        public async Task UpdateApplication(Guid applicationId, ApplicationUpdate applicationUpdate)
        {
            if (applicationId == Guid.Empty) throw new ArgumentException(nameof(applicationId));
            if (applicationUpdate == null) throw new ArgumentNullException(nameof(applicationUpdate));
            var url = GetByIdUrl(applicationId);
            await _microServiceClient.Update(_baseUrl.Append(url), applicationUpdate);
        }

        public async Task DeleteApplication(Guid applicationId)
        {
            if (applicationId == Guid.Empty) throw new ArgumentException(nameof(applicationId));
            var url = GetByIdUrl(applicationId);
            await _microServiceClient.Delete(_baseUrl.Append(url));
        }


        /// <summary>
        /// Built from the v1 constant, so id A gives /api/applications/A.
        /// </summary>
        private static string GetByIdUrl(Guid applicationId)
        {
            return $"{ApplicationsBaseUrl}/{applicationId}";
        }
    }
}
