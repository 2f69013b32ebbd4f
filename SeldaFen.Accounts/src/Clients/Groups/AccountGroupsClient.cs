/*
 * Wraps the accounts service's group endpoints. Each method checks its arguments, builds a
 * relative path, appends it to the configured Host and hands the call to the injected microservice
 * client, returning that task without awaiting it. The plain listing uses /api/groups, while the
 * paged listing uses /api/v2/groups with sorting and paging sent as URL data. Calls on one group
 * share a single path builder, so get, update and delete all address /api/groups/{id}.
 */
using SeldaFen.Accounts.Groups;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SeldaFen.Accounts.Clients.Groups
{
    public sealed class AccountGroupsClient : IAccountGroupsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        private const string GroupsBaseUri = "/api/groups";

        /// <summary>
        /// Only the paged listing uses this versioned route; create, update and delete stay on the
        /// unversioned one.
        /// </summary>
        private const string GroupsV2BaseUri = "/api/v2/groups";

        public AccountGroupsClient(IMicroServiceClient microServiceClient, IAccountsClientSettings settings)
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


        public Task<Group[]> GetAllGroups()
        {
            return _microServiceClient.Get<Group[]>(_baseUrl.Append(GroupsBaseUri));
        }

        public Task<ResultSet<Group>> GetAllGroups(GroupSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount)
        {
            // Paging arguments travel as a name-to-value dictionary rather than in the path; for
            // example, count 20 with offset 40 asks for the third page of twenty.
            var urlData = new Dictionary<string, object>
            {
                { "orderBy", orderBy },
                { "direction", direction },
                { "count", count },
                { "offset", offset },
                { "includeTotalCount", includeTotalCount }
            };

            return _microServiceClient.Get<ResultSet<Group>>(_baseUrl.Append(GroupsV2BaseUri), urlData);
        }

        public Task<Group> GetGroupById(Guid groupId)
        {
            // Guid.Empty is refused up front, so no request goes out for an unset ID, and the
            // message holds only the parameter name.
            if (groupId == default(Guid))
            {
                throw new ArgumentException(nameof(groupId));
            }

            var groupUri = GetGroupUri(groupId);
            return _microServiceClient.Get<Group>(_baseUrl.Append(groupUri));
        }

        public Task<IHttpCreationResponse<NewGroupResponse>> CreateGroup(NewGroup newGroup)
        {
            if (newGroup == null)
            {
                throw new ArgumentNullException(nameof(newGroup));
            }

            // Posts to the collection route and expects a NewGroupResponse body carrying the new
            // group's ID.
            return _microServiceClient.Create<NewGroup, NewGroupResponse>(_baseUrl.Append(GroupsBaseUri), newGroup);
        }

        public Task UpdateGroup(Guid groupId, GroupUpdate groupUpdate)
        {
            if (groupId == default(Guid))
            {
                throw new ArgumentException(nameof(groupId));
            }

            if (groupUpdate == null)
            {
                throw new ArgumentNullException(nameof(groupUpdate));
            }

            var groupUri = GetGroupUri(groupId);
            return _microServiceClient.Update(_baseUrl.Append(groupUri), groupUpdate);
        }

        public Task DeleteGroup(Guid groupId)
        {
            if (groupId == default(Guid))
            {
                throw new ArgumentException(nameof(groupId));
            }

            var groupUri = GetGroupUri(groupId);
            return _microServiceClient.Delete(_baseUrl.Append(groupUri));
        }

        private static string GetGroupUri(Guid groupId)
        {
            // For a group ID g this yields /api/groups/g, with the GUID in its default hyphenated
            // format.
            return $"{GroupsBaseUri}/{groupId}";
        }
    }
}
