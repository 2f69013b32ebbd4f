/*
 * Reaches a group's member list on the accounts service, with one HTTP call per method made
 * through the injected microservice client and paths appended to the configured Host. Every method
 * first rejects an empty group ID, and member-level calls also reject an empty account ID, so bad
 * input fails before any request. Paths come from two helpers: GetBaseUri builds the group's
 * member collection route, optionally under a version prefix, and GetMemberUri adds the account ID
 * to the unversioned route.
 */
using SeldaFen.Accounts.Groups.Members;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Storage;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SeldaFen.Accounts.Clients.Groups.Members
{
    public sealed class AccountGroupMembersClient : IAccountGroupMembersClient, IAccountGroupMembersReadOnlyClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public AccountGroupMembersClient(IMicroServiceClient microServiceClient, IAccountsClientSettings settings)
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

        public Task<GroupMember[]> GetAllMembersByGroup(Guid groupId)
        {
            if (groupId == default(Guid))
            {
                throw new ArgumentException(nameof(groupId));
            }

            var uri = GetBaseUri(groupId);
            // Returns the whole member array in one call, without paging.
            return _microServiceClient.Get<GroupMember[]>(_baseUrl.Append(uri));
        }

        public Task<ResultSet<GroupMember>> GetAllMembersByGroup(Guid groupId, GroupMemberSortKey orderBy, SortOrder direction, int count, int offset, bool includeTotalCount)
        {
            if (groupId == default(Guid))
            {
                throw new ArgumentException(nameof(groupId));
            }

            // Sorting and paging go as URL data, while the path itself switches to the version 2
            // route.
            var urlData = new Dictionary<string, object>
            {
                { "orderBy", orderBy },
                { "direction", direction },
                { "count", count },
                { "offset", offset },
                { "includeTotalCount", includeTotalCount }
            };

            // Passing "2" makes GetBaseUri emit /api/v2/groups/{groupId}/members instead of the
            // unversioned route.
            return _microServiceClient.Get<ResultSet<GroupMember>>(_baseUrl.Append(GetBaseUri(groupId, "2")), urlData);
        }

        public Task<GroupMember> GetMemberById(Guid groupId, Guid accountId)
        {
            if (groupId == default(Guid))
            {
                throw new ArgumentException(nameof(groupId));
            }

            if (accountId == default(Guid))
            {
                throw new ArgumentException(nameof(accountId));
            }

            var memberUri = GetMemberUri(groupId, accountId);
            return _microServiceClient.Get<GroupMember>(_baseUrl.Append(memberUri));
        }

        public Task<IHttpCreationResponse> AddMemberToGroup(Guid groupId, NewGroupMember newGroupMember)
        {
            if (groupId == default(Guid))
            {
                throw new ArgumentException(nameof(groupId));
            }

            if (newGroupMember == null)
            {
                throw new ArgumentNullException(nameof(newGroupMember));
            }

            var uri = GetBaseUri(groupId);
            // Uses the Create overload without a response type, so the caller gets the creation
            // response with no body model.
            return _microServiceClient.Create(_baseUrl.Append(uri), newGroupMember);
        }

        public Task DeleteMemberFromGroup(Guid groupId, Guid accountId)
        {
            if (groupId == default(Guid))
            {
                throw new ArgumentException(nameof(groupId));
            }

            if (accountId == default(Guid))
            {
                throw new ArgumentException(nameof(accountId));
            }

            var memberUri = GetMemberUri(groupId, accountId);
            return _microServiceClient.Delete(_baseUrl.Append(memberUri));
        }

        private static string GetBaseUri(Guid groupId, string version = null)
        {
            // A null version gives /api/groups/{id}/members, and any other string is inserted
            // after the v, so "2" gives /api/v2/groups/{id}/members.
            if (version != null)
            {
                return $"/api/v{version}/groups/{groupId}/members";
            }

            return $"/api/groups/{groupId}/members";
        }

        private static string GetMemberUri(Guid groupId, Guid accountId)
        {
            // Builds on the unversioned route in every case, so single-member get and delete
            // address /api/groups/{groupId}/members/{accountId}.
            return $"{GetBaseUri(groupId)}/{accountId}";
        }
    }
}
