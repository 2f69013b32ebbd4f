/*
 * Client for the environment resource itself: listing, paging, fetching, creating, updating and
 * deleting environments. The simple reads attach a one-entry query carrying the include options.
 * The two paged GetAll overloads target the v2 path with a query that also holds sort key,
 * direction, count, offset and the total-count flag. Paths are built from the fixed base strings
 * below and appended to the host captured in the constructor, and each call then goes to the
 * shared microservice client.
 */
using SeldaFen.Environments.Environments;

using MideZa.Core.MicroServiceClients;
using MideZa.Core.Extensions.Uris;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SeldaFen.Environments.Schedules;
using MideZa.Core.Storage;
using Environment = SeldaFen.Environments.Environments.Environment;

namespace SeldaFen.Environments.Clients.Environments
{
    public class EnvironmentsClient : IEnvironmentsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public EnvironmentsClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (microServiceClient == null)
            {
                throw new ArgumentNullException(nameof(microServiceClient));
            }

            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        /// <summary>
        /// Even with the default None the query carries includeOptions, because GetQuery always
        /// adds that key.
        /// </summary>
        public async Task<Environment[]> GetAll(EnvironmentIncludeOptions includeOptions = EnvironmentIncludeOptions.None)
        {
            var url = GetBaseUrl();
            var query = GetQuery(includeOptions);

            return await _microServiceClient.Get<Environment[]>(_baseUrl.Append(url), query);
        }

        /// <summary>
        /// Not async: the task from the microservice client is returned directly. No id check is
        /// made, so Guid.Empty goes into the path as 00000000-0000-0000-0000-000000000000.
        /// </summary>
        public Task<Environment[]> GetByLauncherGroup(Guid launcherGroupId, EnvironmentIncludeOptions includeOptions = EnvironmentIncludeOptions.None)
        {
            var url = $"{GetBaseUrl()}/launcherGroups/{launcherGroupId}";
            var query = GetQuery(includeOptions);

            return _microServiceClient.Get<Environment[]>(_baseUrl.Append(url), query);
        }

        public Task<Environment[]> GetByAccountGroup(Guid accountGroupId, EnvironmentIncludeOptions includeOptions = EnvironmentIncludeOptions.None)
        {
            var url = $"{GetBaseUrl()}/accountGroups/{accountGroupId}";
            var query = GetQuery(includeOptions);

            return _microServiceClient.Get<Environment[]>(_baseUrl.Append(url), query);
        }

        /// <summary>
        /// All six values go into the query as given, with no range checks on count or offset, and
        /// the response is read as a ResultSet from the v2 path.
        /// </summary>
        public Task<ResultSet<Environment>> GetAll(EnvironmentSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount, EnvironmentIncludeOptions includeOptions = EnvironmentIncludeOptions.None)
        {
            var url = GetBaseUrlV2();
            var query = new Dictionary<string, object>
            {
                {"orderBy", orderBy},
                {"direction", direction},
                {"count", count},
                {"offset", offset},
                {"includeTotalCount", includeTotalCount},
                {"includeOptions", includeOptions}
            };

            return _microServiceClient.Get<ResultSet<Environment>>(_baseUrl.Append(url), query);
        }

        public Task<ResultSet<Environment>> GetAll(ScheduleTypes[] types, EnvironmentSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount, EnvironmentIncludeOptions includeOptions = EnvironmentIncludeOptions.None)
        {
            var url = GetBaseUrlV2();
            var query = new Dictionary<string, object>
            {
                {"orderBy", orderBy},
                {"direction", direction},
                {"count", count},
                {"offset", offset},
                {"includeTotalCount", includeTotalCount},
                {"includeOptions", includeOptions}
            };

            // The types filter is added only when at least one type is given, so null and an empty
            // array both produce the same query as the overload without types.
            if (types != null && types.Length > 0)
            {
                query.Add("types",types);
            }
            
            return _microServiceClient.Get<ResultSet<Environment>>(_baseUrl.Append(url), query);
        }

        /// <summary>
        /// Unlike the list reads, this is async and checks the id, so an empty id surfaces as a
        /// faulted task rather than a thrown call.
        /// </summary>
        public async Task<Environment> GetById(Guid environmentId, EnvironmentIncludeOptions includeOptions = EnvironmentIncludeOptions.None)
        {
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            var url = GetByIdUrl(environmentId);
            var query = GetQuery(includeOptions);

            return await _microServiceClient.Get<Environment>(_baseUrl.Append(url), query);
        }

        public async Task<NewEnvironmentResponse> Create(NewEnvironment newEnvironment)
        {
            var url = GetBaseUrl();

            // Only Resource is returned and the rest of the creation response is dropped, whereas
            // the property and report request clients hand back the whole response.
            IHttpCreationResponse<NewEnvironmentResponse> response = await _microServiceClient.Create<NewEnvironment, NewEnvironmentResponse>(_baseUrl.Append(url), newEnvironment);

            return response.Resource;
        }

        public async Task Update(Guid environmentId, EnvironmentUpdate environmentUpdate)
        {
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            var url = GetByIdUrl(environmentId);

            await _microServiceClient.Update(_baseUrl.Append(url), environmentUpdate);
        }

        public async Task Delete(Guid environmentId)
        {
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            var url = GetByIdUrl(environmentId);

            await _microServiceClient.Delete(_baseUrl.Append(url));
        }

        /// <summary>
        /// Base for the single-environment paths and the v1 lists; the v2 base below is used only
        /// by the paged GetAll overloads.
        /// </summary>
        private string GetBaseUrl()
        {
            return "/api/environments";
        }

        private string GetBaseUrlV2()
        {
            return "/api/v2/environments";
        }

        private string GetByIdUrl(Guid environmentId)
        {
            return $"{GetBaseUrl()}/{environmentId}";
        }
        
        /// <summary>
        /// Builds a new dictionary on each call, so every request gets its own query.
        /// </summary>
        private static IReadOnlyDictionary<string, object> GetQuery(EnvironmentIncludeOptions includeOptions)
        {
            return new Dictionary<string, object>
            {
                {"includeOptions", includeOptions}
            };
        }
    }
}
