/*
 * Extends read-only membership access with adding a member and removing a member by group and
 * account id.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Accounts.Groups.Members;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Accounts.Clients.Groups.Members
{
    public interface IAccountGroupMembersClient : IAccountGroupMembersReadOnlyClient
    {
        Task<IHttpCreationResponse> AddMemberToGroup(Guid groupId, NewGroupMember newGroupMember);

        Task DeleteMemberFromGroup(Guid groupId, Guid accountId);
    }
}
